/*
 * Drives a player ship each physics step. It reads rotation, movement and fire input, rotates the
 * ship, moves the rigidbody and scales booster particle lifetimes to the measured speed. Holding
 * fire launches four bullets every 20th step. Health starts at 400, is capped there by
 * ChangeHealth, and at zero or below calls the game manager's Lose.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using TMPro;

public class Movement : MonoBehaviour
{
    public TextMeshProUGUI Htext;
    [SerializeField] private Rigidbody rb;
    [SerializeField] private float speed;
    MoveControl playerActions;
    public Vector2 moveInp;
    float rot1more;
    public Vector2 movement;
    float Gun;
    public GameObject bean;
    float shotSteps;
    public GameObject[] gunSpots;
    public ParticleSystem mainBooster;
    public ParticleSystem sBooster1;
    public ParticleSystem sBooster2;
    public float RotateSpeed;
    public float health;
    public void Start()
    {
        // The actions must be enabled before FixedUpdate reads them; Start runs before the first
        // physics step.
        playerActions = new MoveControl();
        playerActions.Enable();

        health = 400;
    }

    private void FixedUpdate()
    {
        if (health <= 0)
        {
            FindObjectOfType<GlobalGameManager>().Lose();
        }

        moveInp = playerActions.Player.Rotation.ReadValue<Vector2>();
        rot1more = playerActions.Player.Rotate1More.ReadValue<float>();

        transform.Rotate(rot1more * 2, moveInp.x * 2, moveInp.y * 2, Space.Self);

        movement = playerActions.Player.Movement.ReadValue<Vector2>();
        // Input x moves along the ship's forward axis and y along its left axis, scaled by speed
        // per second.
        rb.MovePosition(rb.position + (transform.forward * movement.x + -transform.right * movement.y) * speed * Time.fixedDeltaTime);

        Gun = playerActions.Player.Shooting.ReadValue<float>();
        // Speed comes from the position change since the last step: 0.1 units over 0.02 s gives 5.
        curSpeed = (transform.position - previousPosition).magnitude / Time.deltaTime;

        previousPosition = transform.position;

        mainBooster.startLifetime = curSpeed;
        sBooster1.startLifetime = curSpeed;
        sBooster2.startLifetime = curSpeed;

        Htext.text = health.ToString();

        if (Gun == 1)
        {
            shotSteps++;
            // The counter only advances while fire reads exactly 1, giving one volley per 20 held
            // steps.
            if (shotSteps == 20)
            {
                Shoot();
                shotSteps = 0;
            }
        }
    }
    void Shoot()
    {
        GameObject Sbullet = Instantiate(bean, gunSpots[0].transform.position, gunSpots[0].transform.localRotation);
        GameObject Sbullet1 = Instantiate(bean, gunSpots[1].transform.position, gunSpots[1].transform.localRotation);
        GameObject Sbullet2 = Instantiate(bean, gunSpots[2].transform.position, gunSpots[2].transform.localRotation);
        GameObject Sbullet3 = Instantiate(bean, gunSpots[3].transform.position, gunSpots[3].transform.localRotation);
        Sbullet.GetComponent<Bullet>().SetDirection(-transform.right);
        Sbullet1.GetComponent<Bullet>().SetDirection(-transform.right);
        Sbullet2.GetComponent<Bullet>().SetDirection(-transform.right);
        Sbullet3.GetComponent<Bullet>().SetDirection(-transform.right);
    }
    /// <summary>
    /// A negative count deals damage. The result is clamped to at most 400 but has no lower bound.
    /// </summary>
    public void ChangeHealth(int count)
    {
        health += count;
        if (health > 400)
        {
            health = 400;
        }
    }
    public float curSpeed;
    Vector3 previousPosition;
}
