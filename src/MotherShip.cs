/*
 * Moves a mother ship toward a target while keeping its first child body eased to the target's
 * height and facing it. Coming within 40 units of the target makes the level lose. Health starts
 * at 2000.
 */
using UnityEngine;
using UnityEngine.AI;
public class MotherShip : MonoBehaviour
{
	public NavMeshAgent agent;
	public GameObject target;
	[SerializeField] private Transform childCube;
	private float angle;
	public float speed;
	Vector3 previousPosition;
	public float curSpeed;
	public float health;
	private GlobalGameManager mang;
	void Start()
	{
		print(target.transform.position);
		health = 2000;
		// Child 0 replaces any serialized child body, so the model must be the first child.
		childCube = gameObject.transform.GetChild(0);
		agent.SetDestination(target.transform.position);
		mang = FindObjectOfType<GlobalGameManager>();
	}

	public void FixedUpdate()
	{
		if (health <= 0)
		{
			
			Destroy(gameObject);
			return;

		}
		angle = childCube.position.y - target.transform.position.y;
		Vector3 deltaPosition = transform.position - previousPosition;
		curSpeed = deltaPosition.magnitude / Time.deltaTime;
		previousPosition = transform.position;
		childCube.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, angle);
		childCube.position -= new Vector3(0, angle * Time.deltaTime, 0);
		childCube.LookAt(target.transform.position);
		if (Vector3.Distance(transform.position , target.transform.position) <= 40)
        {
			mang.Lose();
        }
	}
	/// <summary>
	/// Capped at 2000, so at 10 damage per bullet it takes 200 hits.
	/// </summary>
	public void ChangeHealth(int count)
	{
		health += count;
		if (health > 2000)
		{
			health = 2000;
		}

	}
}
