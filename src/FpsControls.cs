/*
 * Drives a first-person character each frame. Touch fingers starting on the left half of the
 * screen act as a move stick and those on the right turn the view; with KeyControls the mouse
 * turns it. The angles turn the body and camera pivot, unless auto-aim points the camera at the
 * nearby animal. The move input becomes walking with gravity and jumps, or swimming along the
 * camera's facing, and is applied through the CharacterController. A timer plays step, swim or
 * breathing sounds and, on foot, counts steps and checks for the home floor.
 */
using Assets.Scripts.Models;
using Assets.Scripts.Models.MultiplayerWorld;
using UnityEngine;
using Random = UnityEngine.Random;

public class FpsControls : MonoBehaviour
{
	public Transform CameraPivot;
	public float Speed = 4f;
    /// <summary>
    /// Stick radius in screen pixels: a drag of this length from the touch-down point, after
    /// sensitivity, gives full move input.
    /// </summary>
    public int MoveStickDiff = 100;
	/// <summary>
	/// Added on top of raw input, so touch drags and look deltas are scaled by 1 + SensivityMult.
	/// </summary>
	public float SensivityMult;
	/// <summary>
	/// Pitch limits in degrees for RotationY, applied only when auto-aim is not steering the
	/// camera.
	/// </summary>
	public int MinimumY = -20;
	public int MaximumY = 20;
    public float MovementOriginX;
    public float MovementOriginY;
    /// <summary>
    /// Upward speed given at the start of a jump; with the default gravity of -9.81 it falls to
    /// zero after about 1.5 s.
    /// </summary>
    private const float _jumpSpeed = 15f;
    public Vector2 LeftFingerCenter;
   
    public Vector2 MDiff;
    public Vector2 LeftFingerInput;
	public Vector2 RightFingerInput;
	public GUITexture MoveOutline;
	public GUITexture MovePad;

    private bool _jumpingEnabled = true;
    private bool _canJump = true;
    public float SpeedAmount;
    private float _prevSpeedAmount;
    public float RotationX = 0.0f;
    public float RotationY = 0.0f;
    /// <summary>
    /// Yaw at Start; RotationX is added to it, so view turns are relative to the starting heading.
    /// </summary>
    public float OriginalRotation;
    public Vector3 MoveDirection;

    /// <summary>
    /// One-frame jump request, set from outside and cleared at the end of each unlocked Update.
    /// </summary>
    public bool Jump = false;

    /// <summary>
    /// While true, Update returns at once: no movement, turning, sounds or clearing of Jump.
    /// </summary>
    public bool Locked = false;

    public bool SwimMode;
    private bool _isSwimming;

    public bool UnderWaterMode;

    public bool InWaterMode;

    public bool KeyControls;
    private bool _runMode;

    private Vector3 _currentMousePos;
    private Vector3 _prevMousePos;

    /// <summary>
    /// Setting this also sets the move input to full forward or to zero; Update forces forward
    /// again each frame on key controls, and on touch whenever a left-half finger moves.
    /// </summary>
    public bool RunMode
    {
        get { return _runMode; }
        set
        {
            _runMode = value;
            LeftFingerInput = RunMode ? new Vector2(0.0f, 1.0f) : new Vector2(0.0f, 0.0f);
        }
    }
    /// <summary>
    /// -1 means no finger is tracked on that side.
    /// </summary>
    private int _rightFingerId = -1;
    private int _leftFingerId = -1;
    private GUITexture _jumpButton;
    private bool _doubleJump;

    private Transform _thisTransform;
    private CharacterController _character;
    private PlayerViewController _playerViewController;
    private Vector3 _cameraVelocity;
    private Vector3 _velocity;
    private Vector3 _jumpVelocity;
    /// <summary>
    /// Double jumps need this enabled; it starts false.
    /// </summary>
    private bool _doubleJumpingEnabled = false;

    private float _stepSoundTime = 0;

    public Animation MainCameraFootStepAnimation;
    void Start()
    {
        _thisTransform = GetComponent<Transform>();
        _character = GetComponent<CharacterController>();
        _playerViewController = GetComponent<PlayerViewController>();

		OriginalRotation = _thisTransform.rotation.eulerAngles.y;

        Jump = false;
	    _doubleJump = false;

        // Both mouse positions start equal, so the first key-control frame turns nothing.
        _prevMousePos = Input.mousePosition;
        _currentMousePos = Input.mousePosition;
    }

    void Update()
    {
        if (Locked)
	    {
	        return;
	    }

	    if (!KeyControls)
	    {
		    // The look delta lasts one frame: a finger held still moves nothing.
		    RightFingerInput = new Vector2(0, 0);
		    // The side is judged from where a touch is in each phase, so a tracked left finger
		    // that moves onto the right half stops updating the move input, which keeps its last
		    // value.
		    foreach (Touch t in Input.touches)
		    {
			    if (t.phase == TouchPhase.Began)
			    {
				    if (t.position.x < Screen.width/2)
				    {
					    _leftFingerId = t.fingerId;
					    LeftFingerCenter = t.position;
				    }
				    else
				    {
					    _rightFingerId = t.fingerId;
				    }
			    }
			    else if (t.phase == TouchPhase.Moved)
			    {
				    if (t.position.x < Screen.width/2)
				    {
					    if (!RunMode)
					    {
						    if (_leftFingerId == t.fingerId)
						    {
							    // With MoveStickDiff 100 and SensivityMult 0, a 50 pixel drag
							    // gives resultValue 50 and an input of length 0.5; a 150 pixel
							    // drag clamps to 100 and gives length 1. The direction always
							    // follows the drag.
							    MDiff = t.position - LeftFingerCenter;
							    MDiff += MDiff*SensivityMult;

							    float resultValue = (MDiff.magnitude*100)/MoveStickDiff;

							    if (resultValue > 100)
							    {
								    resultValue = 100;
							    }

							    LeftFingerInput = MDiff.normalized*resultValue/100;
						    }
					    }
					    else
					    {
						    LeftFingerInput = new Vector2(0.0f, 1.0f);
					    }
				    }

				    else if (_rightFingerId == t.fingerId)
				    {
					    // Look input is the finger's movement this frame, scaled by sensitivity
					    // and smoothDeltaTime; it is multiplied by 35 before it reaches the
					    // angles.
					    RightFingerInput = (t.deltaPosition + t.deltaPosition*SensivityMult)*Time.smoothDeltaTime;
				    }
			    }
			    else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
			    {
				    // Releasing a finger zeroes only its own side's input and frees its id for the
				    // next touch-down.
				    if (t.fingerId == _leftFingerId)
				    {
					    _leftFingerId = -1;
					    LeftFingerInput = new Vector2(0, 0);
				    }

				    if (t.fingerId == _rightFingerId)
				    {
					    _rightFingerId = -1;
					    RightFingerInput = new Vector2(0, 0);
				    }
			    }
		    }
	    }
	    else
	    {
		    if (RunMode)
		    {
			    LeftFingerInput = new Vector2(0, 1);
		    }
	    }

        if (!KeyControls)
        {
            RotationX += RightFingerInput.x * 35f;
            RotationY += RightFingerInput.y * 35f;
        }
        else
        {
            _currentMousePos = Input.mousePosition;
            Vector3 delta = _currentMousePos - _prevMousePos;
            // Raw mouse pixels become degrees one to one, with no sensitivity or frame-time
            // scaling.
            RotationX += delta.x;
            RotationY += delta.y;
            _prevMousePos = _currentMousePos;
        }

        Vector3 tempTarget = Vector3.zero;
        if (_playerViewController.AutoAimMode && _playerViewController._nearAnimal != null)
        {
            // Unit vector from the camera pivot to _nearAnimal, used as the aim direction for both
            // view and movement.
            tempTarget = (_playerViewController._nearAnimal.gameObject.transform.position - CameraPivot.transform.position);
            tempTarget = Vector3.Normalize(tempTarget);
        }

        if (!_playerViewController.AutoAimMode || _playerViewController._nearAnimal == null)
        {
            // Each frame the body yaw and camera pitch move 30% of the remaining angle toward
            // their targets, so turns ease in over several frames. The clamp is skipped during
            // auto-aim, so RotationY can leave the range then and is clamped once manual control
            // resumes.
            RotationY = Mathf.Clamp(RotationY, MinimumY, MaximumY);

            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, OriginalRotation + RotationX, 0), 0.3f); 

            CameraPivot.localRotation =
                Quaternion.Slerp(CameraPivot.localRotation,
                Quaternion.Euler(-RotationY, 0, 0),
                0.3f
                );
        }
        else
        {
            // Auto-aim sets the pivot's facing outright, without easing, and leaves the body
            // rotation unchanged.
            CameraPivot.forward = tempTarget;
        }

        // Swimming starts when under water and, once back at the surface, lasts until the
        // character touches ground inside the water; leaving the water ends it at once.
        if (InWaterMode)
        {
            if (UnderWaterMode)
            {
                _isSwimming = true;
            }
            else
            {
                if (_isSwimming && _character.isGrounded)
                {
                    _isSwimming = false;
                }
            }
        }
        else
        {
            _isSwimming = false;
        }

        if (!_isSwimming)
        {
            if (!_playerViewController.AutoAimMode || _playerViewController._nearAnimal == null)
            {
                // Stick x is strafe and y is forward, turned into world space by the body's
                // rotation; in auto-aim, forward input walks straight toward the animal and strafe
                // is ignored.
                MoveDirection = _thisTransform.TransformDirection(new Vector3(LeftFingerInput.x, 0, LeftFingerInput.y));
            }
            else
            {
                MoveDirection = tempTarget * LeftFingerInput.y;
            }
			MoveDirection *= Speed;
            SpeedAmount = MoveDirection.magnitude;
            // The movement animation is refreshed only when the speed changes.
            if (_prevSpeedAmount != SpeedAmount)
            {
                if (_playerViewController != null)
                {
                    _playerViewController.UpdateMovementAnimation();
                }
                _prevSpeedAmount = SpeedAmount;
            }
	        // Gravity is added as a fixed velocity each frame rather than accumulated, so without
	        // a jump the falling speed stays at the gravity vector.
	        MoveDirection += Physics.gravity;

            if (_character.isGrounded)
            {
                _doubleJump = false;
                if (Jump && _jumpingEnabled)
                {
                    // A jump keeps a third of the current velocity and sets its vertical part to
                    // _jumpSpeed; without a jump request the jump velocity is reset on the ground.
                    _jumpVelocity = _character.velocity / 3f;
                    _jumpVelocity.y = _jumpSpeed;
                }
                else
                {
                    _jumpVelocity = new Vector3(0.0f, 0.0f, 0.0f);
                }
            }
            else
            {
                if (!_doubleJump && Jump && _doubleJumpingEnabled)
                {
                    _jumpVelocity = _character.velocity / 3f;
                    _jumpVelocity.y = _jumpSpeed;
                    _doubleJump = true;
                }
                // In the air the jump's vertical speed decays by gravity each frame, e.g. from 15
                // toward zero at 9.81 per second.
                _jumpVelocity.y += Physics.gravity.y * Time.smoothDeltaTime;
            }
        }
        else
        {
            if (!_playerViewController.AutoAimMode || _playerViewController._nearAnimal == null)
            {
                MoveDirection = CameraPivot.transform.forward.normalized;
            }
            else
            {
                MoveDirection = tempTarget;
            }

            if (!UnderWaterMode)
            {
                // At the surface the swimmer stays level unless looking down steeper than y =
                // -0.2, which lets a dive begin; under water the full camera direction is used.
                if (MoveDirection.y > -0.2f)
                {
                    MoveDirection.y = 0;
                }

                MoveDirection.Normalize();
            }

            // Backward input is clamped to zero in LeftFingerInput itself, so only forward strokes
            // move the swimmer, at half walking speed.
            if (LeftFingerInput.y < 0)
            {
                LeftFingerInput.y = 0;
            }

            MoveDirection *= Speed * 0.5f * LeftFingerInput.y;
        }

	    MoveDirection += _jumpVelocity;
	    // MoveDirection is a velocity; smoothDeltaTime turns it into this frame's displacement.
	    _character.Move(MoveDirection *Time.smoothDeltaTime);


        // The sound timer counts down only on frames with forward or backward input, so it pauses
        // while the player stands still.
        if (LeftFingerInput.y != 0 && Speed > 0)
        {
            if (_stepSoundTime <= 0)
            {
                // With Speed 4, breathing repeats every 4 s, swim sounds every 3/4 = 0.75 s and
                // ground steps every 0.5 s.
                if (UnderWaterMode)
                {
                    _playerViewController.GameManager.SoundManager.PlaySound("breathing_underwater");
                    _stepSoundTime = Speed;
                }
                else if (InWaterMode)
                {
                    _playerViewController.GameManager.SoundManager.PlaySound("swimming");
                    _stepSoundTime = 3/Speed;
                }
                else
                {
                    // Steps are counted, sounded and animated only on the ground; the 0.5 s timer
                    // is reset even in the air.
                    if (_character.isGrounded)
                    {
                        PlayerPrefs.SetInt("AmountMadeSteps",(PlayerPrefs.GetInt("AmountMadeSteps", 0) + 1));

                        Achievements.ChangeAmountMadeSteps(PlayerPrefs.GetInt("AmountMadeSteps"));

                        // Random.Range(0, 2) picks clip suffix 0 or 1.
                        _playerViewController.GameManager.SoundManager.PlaySound("ground_step_" + Random.Range(0, 2), null, 0.5f);
                        MainCameraFootStepAnimation.Play("PlayerFootStep");

                        RaycastHit hit;
                        // Casts 10 units straight down from the character's position; a hit sets
                        // InHouse from the HomeFloor tag, and a miss leaves InHouse unchanged.
                        Physics.Raycast(
                            new Vector3(transform.position.x, transform.position.y, transform.position.z),
                            -Vector3.up,
                            out hit,
                            10);

                        if (hit.collider != null)
                        {
                            _playerViewController.InHouse = (hit.collider.gameObject.tag == "HomeFloor");
                        }
                    }
                    _stepSoundTime = 0.5f;
                }

            }
            else
            {
                _stepSoundTime -= Time.deltaTime;
            }
        }
	    
	    // Locked frames return before this line, so a jump requested while locked stays pending
	    // until control resumes.
	    Jump = false;

    }
}
