/*
 * Places the hand each frame at the player's centre when the hammer target is within m_Radius of
 * it, and otherwise at the hammer's top point, always copying the hammer target's rotation.
 */
using UnityEngine;

public class Hand : MonoBehaviour {

    [SerializeField] protected Transform m_HammerTarget;
    [SerializeField] protected Transform m_PlayerCenter;
    [SerializeField] protected Transform m_TopPosHammer;
    protected Transform m_CacheTransf;


    [SerializeField] protected float m_Radius = 1;
	// Use this for initialization
	void Start () {
		m_CacheTransf = transform;
	}
	
	// Update is called once per frame
	void Update () {
        // Vector2.Distance ignores z. With a radius of 1, a distance of 0.8 snaps the hand to the
        // centre, and 1.0 or more moves it to the top point.
        float distance = Vector2.Distance(m_HammerTarget.position, m_PlayerCenter.position);
        if (distance < m_Radius)
        {
            m_CacheTransf.position = m_PlayerCenter.position;   
        }
        else m_CacheTransf.position = m_TopPosHammer.position;   
        m_CacheTransf.rotation = m_HammerTarget.rotation; 
	}
}
