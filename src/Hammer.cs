/*
 * Swings the player's hammer with a ConfigurableJoint toward a target offset taken from joystick
 * axes or the screen pointer. FixedUpdate reads the input and CalculatePhysics turns it into an
 * offset whose length lies between minRadius and maxRadius. That offset then sets the joint's
 * target rotation and either the child's position or the joint's target position, depending on
 * jointMode. Start caches the components that CalculatePhysics needs, and it must run first.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Hammer : MonoBehaviour
{
    public SpriteRenderer m_Renderer;
    public DataHandler m_HammerData;
    private Vector3 _childLocalPos;
    private Vector3 _bodyToClickPos;
    private Vector3 _clickPos;
    Vector3 mousePos;
    Rigidbody _rb;
    public HammerMode jointMode;
    public Camera mainCamera;
    ConfigurableJoint _cJoint;
    bool delay = false;
    public float rotationSpeed = 5;
    private float timerDelay = 1;
    public float jointSpeed = 10;
    public float minRadius = 0.5f;
    public float maxRadius = 2;
    public ControlMode mode;
    [SerializeField] protected AudioClip m_TouchSound;
    [SerializeField] protected AudioSource m_AudioSource;

    /// <summary>
    /// Plays the touch clip on every 2D collision; calling Play restarts the clip if it is already
    /// playing.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision) {
        m_AudioSource.clip = m_TouchSound;
        m_AudioSource.Play();
    }
    void CalculatePhysics(Vector3 mouPos)
    {
        Vector3 wmp = Vector3.zero;
        switch (Config.Control)
        {
            case ControlMode.JoyStick:
                // Axis input is scaled by 1.7 and then capped. For example, (1,1) becomes
                // (1.7,1.7), which is about 2.40 long, and with maxRadius 2 it is clamped to
                // length 2.
                wmp = Vector3.ClampMagnitude(mouPos * 1.7f, maxRadius);
            break;
            case ControlMode.Touch:
                // Reads the mousePos field, which FixedUpdate has just set, and takes the
                // pointer's world position relative to the connected body.
                wmp = Vector3.ClampMagnitude(mainCamera.ScreenToWorldPoint(mousePos) - _cJoint.connectedBody.transform.position, maxRadius);
            break;
        }      

        // Offsets shorter than minRadius are stretched to it, so 0.2 becomes 0.5; a zero vector
        // stays zero because its normalized form is zero.
        if (wmp.sqrMagnitude < minRadius * minRadius)
        {
            wmp = wmp.normalized * minRadius;
        }
        _bodyToClickPos = wmp;      
            // Divides by the joint's local y scale so that the child sits at the offset length in
            // parent units. A length of 2 with a scale of 2 gives a local offset of -1.
            _childLocalPos = -(Vector3.up * _bodyToClickPos.magnitude) / _cJoint.transform.localScale.y;/// length of hammer             

        // The inverse of a rotation that keeps the body's forward axis and points its up axis
        // opposite the offset.
        Quaternion targetRotation =
                    Quaternion.Inverse(Quaternion.LookRotation(_cJoint.connectedBody.transform.forward, -_bodyToClickPos.normalized));

        _cJoint.angularZMotion = ConfigurableJointMotion.Free;
        _cJoint.targetRotation = targetRotation;
        switch (jointMode)
        {
            case HammerMode.UseTargetRotation:
                _cJoint.yMotion = ConfigurableJointMotion.Locked;
                _cJoint.transform.GetChild(0).localPosition = _childLocalPos;
            break;
            case HammerMode.UseTargetPosition:
                _cJoint.yMotion = ConfigurableJointMotion.Free;
                _cJoint.transform.GetChild(0).localPosition = Vector3.zero;
                _cJoint.targetPosition = -(targetRotation * _bodyToClickPos);
            break;
        } // Free and locked
        // Wakes the rigidbody so that the new joint targets take effect even if the body had gone
        // to sleep.
        _rb.WakeUp();
        

    }

    void FixedUpdate()
    {
        // GetFingerState always returns Pressed, so this exit is never taken and input is read on
        // every physics step.
        if (FingerUtilities.GetFingerState() == FingerState.None)
            return;

        switch (Config.Control)
        {
            case ControlMode.JoyStick:
                mousePos = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"),
                    CnControls.CnInputManager.GetAxis("Vertical"), 0);
            break;
            case ControlMode.Touch:
                mousePos = Input.mousePosition;
            break;
        }

        CalculatePhysics(mousePos);
    }

    void OnEnable()
    {
        mousePos = Input.mousePosition;
    }

    void Start()
    {
        _rb = GetComponent<Rigidbody>();
        _cJoint = GetComponent<ConfigurableJoint>();
        // These starting values come from the joint's anchor and the child's placement in the
        // scene, before any input arrives.
        _bodyToClickPos = _cJoint.connectedAnchor;
        _childLocalPos = transform.GetChild(0).localPosition;
        m_Renderer.sprite = m_HammerData.DataSelected().Icon;


    }

    public class FingerUtilities
    {
        public static FingerState GetFingerState()
        {
            return FingerState.Pressed;
        }
    }
    public enum FingerState
    {
        None, Down, Pressed, Up
    }
}
