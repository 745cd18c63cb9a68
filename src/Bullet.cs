/*
 * Moves a projectile along a set direction. On collision it deals 10 damage to an enemy, the
 * player or a mother ship and removes itself; hitting a ball wins the level instead.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private float speed = 100f;
    private Vector3 direction;
    public void SetDirection(Vector3 dir)
    {
        direction = dir;

    }
    private void FixedUpdate()
    {
        // The direction stays zero until SetDirection is called, so an unaimed bullet stays still.
        transform.position += direction * speed * Time.deltaTime;
    }
    private void OnCollisionEnter(Collision collision)
    {
        print(collision.gameObject.tag);
        if (collision.gameObject.tag == "Enemy")
        {
            collision.gameObject.GetComponentInParent<AIMovement>().ChangeHealth(-10);
          
           
            Destroy(gameObject);
        }
        if(collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<Movement>().ChangeHealth(-10);
            Destroy(gameObject);
        }
        if (collision.gameObject.tag == "MotherShip")
        {
            
            collision.gameObject.GetComponentInParent<MotherShip>().ChangeHealth(-10);
            Destroy(gameObject);
        }
        // This branch leaves the bullet alive, and Win loads the result scene.
        if (collision.gameObject.tag == "Ball")
        {
            FindObjectOfType<GlobalGameManager>().Win();
        }
    }

}
