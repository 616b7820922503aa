/*
 * Destroys its GameObject once m_timer seconds of frame time have passed.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
	public float m_timer = 1.0f;
    void Update()
    {
        m_timer -= Time.deltaTime;
        if (m_timer <= 0.0f)
        {
            GameObject.Destroy(gameObject);
        }
    }
}
