/*
 * Moves a projectile straight ahead, aimed at any target set through SetTarget before Start, and
 * removes it on contact or when its life runs out.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	GameObject theTarget;  // 目标
	float life = 5f;    // 子弹持续时间
	int theSpeed = 10;    // 子弹飞行速度

	void OnTriggerEnter (Collider other)
	{
		if(other.tag != "bullet" && other.tag != "Player")
		{
			Destroy(gameObject);
		}

		if(other.tag == "playerBullet")
		{
			Destroy (other.gameObject);
		}

		if(other.tag =="SciFiSoldier")
		{
			Destroy (gameObject);
		}
	}


	public void SetTarget(GameObject newTarget)
	{
		theTarget = newTarget;  // 设置目标
	}

	void Start()
	{
		if (theTarget != null) 
		{
			if(theTarget.tag == "SciFiSoldier")
			{
				transform.LookAt(theTarget.transform.position, transform.up);
			}
			else 
			{
				transform.LookAt(theTarget.transform.position, transform.up);  // 旋转使得炮弹朝向目标
			}
		}
	}

	void Update()
	{
		// At 10 units per second over a 5-second life, the bullet flies about 50 units before it
		// is destroyed.
		transform.Translate (0, 0, theSpeed * Time.deltaTime);  // 炮弹前进
		life -= 1f * Time.deltaTime;   // 计时
		if (life < 0) Destroy (gameObject);  // 到达一定时间销毁炮弹
	}

}
