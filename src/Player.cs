/*
 * Tracks whether the player touches anything in 2D physics by counting open collisions. It reports
 * a passed level when it enters a 3D trigger collider that has a TrackerPassed component.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Player : MonoBehaviour
{
    #region Unity Editor

    [SerializeField]
    protected DataHandler m_Characters;
    [SerializeField]
    protected SpriteRenderer m_Renderer;

    #endregion

    /// <summary>
    /// Set true when any 2D collision begins and false when the last one ends.
    /// </summary>
    public bool IsGrounded { get; protected set; }
    protected int m_Contacts;
    void Start()
    {
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        m_Contacts++;
        IsGrounded = true;
    }
    void OnCollisionExit2D(Collision2D col)
    {
        m_Contacts--;
        // The count keeps IsGrounded true while touches overlap: enter, enter, exit leaves a count
        // of 1, so it stays true.
        IsGrounded = m_Contacts > 0;
    }

    void OnTriggerEnter(Collider col)
    {
        var passed = col.GetComponent<TrackerPassed>();
        if (passed != null)
        {
            Debug.Log("Passed level");
            GameController.Instance.LevelPassed();
        }

    }
}
