/*
 * Moves a wandering enemy by translating it with speed_X times a direction of ±1 plus speed_Y,
 * tilting it in proportion to its horizontal speed. It picks fresh random speeds each time T_turn
 * runs out. Both speeds decay every frame: at full rate with sprite 23 while Star's collider is
 * on, and at half rate with sprite 22 otherwise. Trigger and collision handlers overwrite
 * direction and speeds so it bounces off water, fountains, tagged walls, other Enemy9s and the
 * player. While the player is dead, it stops and levels out.
 */
using UnityEngine;

public class Enemy9 : MonoBehaviour {
	public GameObject Star;
	private float speed_X;
	private float speed_Y;
	private float T_turn;
	private tk2dSprite sprite;
	private int direction;

	void Awake()
	{
		sprite = GetComponent<tk2dSprite>();
	}

	void OnEnable()
	{
		TurnAround();
		// Integer Random.Range(0,2) yields 0 or 1, so direction becomes -1 or 1.
		direction = -1 + 2 * Random.Range(0,2);
	}


	void Update()
	{
		if (Star.collider.enabled == true)
		{
			if (speed_X > 0)
			{
				speed_X -= Time.deltaTime;
			}
			// speed_Y only decays while outside ±0.1, so it settles inside that band rather than
			// at zero.
			if (speed_Y > 0.1f)
			{
				speed_Y -=Time.deltaTime;
			}
			if (speed_Y < -0.1f)
			{
				speed_Y +=Time.deltaTime;
			}
			sprite.spriteId = 23;
		}
		else
		{
			if (speed_X > 0)
			{
				speed_X -= Time.deltaTime * 0.5f;
			}
			if (speed_Y > 0.1f)
			{
				speed_Y -=Time.deltaTime * 0.5f;
			}
			if (speed_Y < -0.1f)
			{
				speed_Y +=Time.deltaTime * 0.5f;
			}
			sprite.spriteId = 22;
		}

		if (PlayerCtrl.bo_alive == true)
		{
			if (T_turn > 0)
			{
				if (Star.collider.enabled == true)
				{
					T_turn -= Time.deltaTime;
				}
				else
				{
					T_turn -= Time.deltaTime;
				}
			}
			else
			{
				TurnAround();
			}
			transform.Translate(speed_X * direction * Time.deltaTime, speed_Y * Time.deltaTime, 0);
			// The tilt is -5 degrees per unit of signed horizontal speed; speed_X 2 moving right
			// gives -10 degrees.
			CSTransform.SetLocalEulerAnglesZ(transform, -speed_X * direction * 5);
		}
		else
		{
			// Zeroing the rigidbody's motion and the Z angle holds the enemy level and still while
			// the player is dead.
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
			transform.Translate(Vector3.zero);
			CSTransform.SetLocalEulerAnglesZ(transform, 0f);
		}

	}
	
	
	void TurnAround()
	{
		// The enemy moves once with the old speeds before new ones are drawn: speed_X from 1 to 2,
		// speed_Y from -1 to 1, and a timer of 1 to 3 seconds.
		transform.Translate(speed_X * direction * Time.deltaTime, speed_Y * Time.deltaTime, 0);
		CSTransform.SetLocalEulerAnglesZ(transform, -speed_X * direction * 5);
		speed_X = Random.Range(1f, 2f);
		speed_Y = Random.Range(-1f, 1f);
		T_turn = Random.Range(1f, 3f);
	}
	
	void OnTriggerEnter (Collider other) 
	{
		if (other.CompareTag("Water"))
		{
			// Water throws the enemy upward at 2 with a slow horizontal drift.
			speed_X = 0.5f;
			speed_Y = 2.0f;
		}
		if (other.CompareTag("Fountain"))
		{
			// A fountain pushes the enemy away horizontally at speed 2 and, if the fountain is
			// below it, upward at 1; an equal x leaves the direction unchanged.
			if (other.gameObject.transform.position.x > transform.position.x)
			{
				direction = -1;
				speed_X = 2.0f;
			}
			if (other.gameObject.transform.position.x < transform.position.x)
			{
				direction = 1;
				speed_X = 2.0f;
			}
			if (other.gameObject.transform.position.y < transform.position.y)
			{
				speed_Y = 1.0f;
			}
			
		}
	}


	void OnTriggerStay (Collider other)
	{

	}

	void OnTriggerExit (Collider other)
	{

	}


	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.CompareTag("touch_turn"))
		{
			// A collision with another object named Enemy9 pushes the two apart on both axes; any
			// other touch_turn object just reverses the direction.
			if (other.gameObject.name == "Enemy9")
			{

				if (other.gameObject.transform.position.x > transform.position.x)
				{
					direction = -1;
					speed_X = 2.0f;
				}
				if (other.gameObject.transform.position.x < transform.position.x)
				{
					direction = 1;
					speed_X = 2.0f;
				}
				if (other.gameObject.transform.position.y > transform.position.y)
				{
					speed_Y = -1.0f;
				}
				if (other.gameObject.transform.position.y < transform.position.y)
				{
					speed_Y = 1.0f;
				}
			}
			else
			{
				direction *= -1;
			speed_X = 2.0f;
				speed_Y = Random.Range(-0.5f, 1f);
			}
			
		}
		if (other.gameObject.name == "up")
		{
				speed_Y = -1.0f;
		}
		if (other.gameObject.CompareTag("turnL"))
		{
			direction = -1;
			speed_X = 2.0f;
			speed_Y = Random.Range(-0.5f, 1f);
		}
		if (other.gameObject.CompareTag("turnR"))
		{
			direction = 1;
			speed_X = 2.0f;
			speed_Y = Random.Range(-0.5f, 1f);
		}
		
		if (other.gameObject.CompareTag("Player"))
		{
			// Bounces away from the player at speed 2 with a random upward speed below 1; an equal
			// x keeps the current direction.
			if (transform.position.x - other.transform.position.x > 0)
			{
				direction = 1;
			}
			if (transform.position.x - other.transform.position.x < 0)
			{
				direction = -1;
			}
			speed_X = 2.0f;
			speed_Y = Random.Range(0f, 1f);
		}
	}
	void OnCollisionExit()
	{
	}
}
