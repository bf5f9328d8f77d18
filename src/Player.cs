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
    /// Set true when any 2D collision begins and false when any ends, so with two contacts it goes
    /// false as soon as one of them ends.
    /// </summary>
    public bool IsGrounded { get; protected set; }
    void Start()
    {
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        IsGrounded = true;
    }
    void OnCollisionExit2D(Collision2D col)
    {
        IsGrounded = false;
    }

    /// <summary>
    /// This is a 3D trigger callback, so it fires only for 3D colliders, not for the 2D physics
    /// above.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        var passed = col.GetComponent<TrackerPassed>();
        if (passed != null)
        {
            Debug.Log("Passed level");
            Singleton<GameController>.Instance.LevelPassed();
        }

    }
}
