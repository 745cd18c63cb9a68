/*
 * Drives an enemy ship. On each physics tick it steers a NavMesh agent toward a target, eases a
 * child body toward the target's height, and scales the booster trails with its measured speed.
 * After 400 ticks spent within 40 units of the player, it fires four bullets. Health starts at
 * 100, shows smoke below 50 and destroys the ship at zero.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
public class AIMovement : MonoBehaviour
{
	public NavMeshAgent agent;
	public GameObject target;
	[SerializeField] private Transform childCube;
	private float angle;
	public float speed;
	public ParticleSystem mainBooster, sBooster1, sBooster2;
	public GameObject smoke;
	public Rigidbody body;
	public Rigidbody rb;
	Vector3 previousPosition;
	public float curSpeed;
	public float health;
	public GameObject player;
	private float Gun;
	public GameObject bean;
	private float shotSteps = 0;
	public GameObject[] gunSpots;
	void Start()
	{
		smoke.SetActive(false);
		health = 100;
		
	}

	public void FixedUpdate()
	{
		if(health <= 0)
        {
			
			Destroy(gameObject);
			return;

        }
		// The height gap drives a proportional ease. A child at y 10 over a target at y 4 gives 6,
		// so it sinks 6 × 0.02 = 0.12 units on a 0.02 s step.
		angle = childCube.position.y - target.transform.position.y;
		Vector3 deltaPosition = transform.position - previousPosition;
		// Speed in units per second from this tick's displacement, which feeds directly into the
		// booster particle lifetimes.
		curSpeed = deltaPosition.magnitude / Time.deltaTime;
		previousPosition = transform.position;
		mainBooster.startLifetime = curSpeed;
		sBooster1.startLifetime = curSpeed;
		sBooster2.startLifetime = curSpeed;
		childCube.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, angle);
		childCube.position -= new Vector3(0, angle * Time.fixedDeltaTime, 0);
		agent.SetDestination(target.transform.position);
		childCube.LookAt(target.transform.position);
		childCube.Rotate(0, 90, 0);
		if (health < 50)
		{
			smoke.SetActive(true);
		}
		if(Vector3.Distance(transform.position, player.transform.position) < 40)
        {
			childCube.LookAt(player.transform.position);
			childCube.Rotate(0, 90, 0);
			// The counter keeps its count while the player is out of range and resumes when they
			// return.
			shotSteps++;
			if (shotSteps == 400)
			{
				Shoot();
				shotSteps = 0;
			}
		}

	}

	/// <summary>
	/// Needs at least four gun spots and a bean prefab carrying a Bullet; all four bullets fly
	/// along the body's nose, which faces the player, not the gun spots' facing.
	/// </summary>
	private void Shoot()
    {
		GameObject go1 = Instantiate(bean, gunSpots[0].transform.position, gunSpots[0].transform.localRotation);
		GameObject go2 = Instantiate(bean, gunSpots[1].transform.position, gunSpots[1].transform.localRotation);
		GameObject go3 = Instantiate(bean, gunSpots[2].transform.position, gunSpots[2].transform.localRotation);
		GameObject go4 = Instantiate(bean, gunSpots[3].transform.position, gunSpots[3].transform.localRotation);
		go1.GetComponent<Bullet>().SetDirection(-childCube.right);
		go2.GetComponent<Bullet>().SetDirection(-childCube.right);
		go3.GetComponent<Bullet>().SetDirection(-childCube.right);
		go4.GetComponent<Bullet>().SetDirection(-childCube.right);
	}
	/// <summary>
	/// Bullets pass -10, so ten hits from full health destroy the ship.
	/// </summary>
	public void ChangeHealth(int count)
    {
		health += count;
		if(health > 100)
        {
			health = 100;
        }

    }
}
