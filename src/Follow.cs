/*
 * Moves the camera to follow a target each frame, clamping its x and y to the camera bounds of the
 * currently selected level while keeping the camera's own z.
 */
using UnityEngine;

public class Follow : MonoBehaviour
{

    [SerializeField] Transform m_Target;
    private Vector3 m_OffsetPosCam;
    public float xMin, xMax, yMin, yMax;
    protected DataHandler m_LevelData;

    protected void Start()
    {
        m_OffsetPosCam = transform.position;
        m_LevelData = LevelHandler.Instance.Handler;

    }

    /// <summary>
    /// LateUpdate runs after every Update, so the target has already moved this frame. For example,
    /// a target at x 12 with bounds from -5 to 10 places the camera at x 10.
    /// </summary>
    public void LateUpdate()
    {
        if (m_Target != null)
        {
            Level level = m_LevelData.DataSelected();
            BoundLimit boundLimit = level.BoundCameraLimit;
            float x = Mathf.Clamp(m_Target.position.x, boundLimit.left, boundLimit.right);
            float y = Mathf.Clamp(m_Target.position.y, boundLimit.bottom, boundLimit.top);
            var z = transform.position.z;
            transform.position = new Vector3(x, y, z);
        }
    }

}
