
/// <summary>
/// Lets the player drag a reel around the screen centre and then snaps it to one of nine positions
/// 40 degrees apart; it reads which position is selected and colours and sizes the nine number
/// sprites. Each frame, Update runs one branch: spin for a win, log when time is over, or run the
/// touch pipeline (touchAction, then rotateTouch, then fixAngle). Those steps share isMoving,
/// isDetected, firstAngle, currentZ and deltaAngle, so their order matters. touchAction decides
/// whether a drag is on the reel, rotateTouch turns the reel while it is, and fixAngle eases the
/// reel to a snap angle once the finger lifts. Other scripts use Reset, StartWinEffect,
/// setTimeOver, SetNumbers and GetValue to drive a round.
/// </summary>
[System.Serializable]
public class MathReel1Script : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Screen centre in pixels, set in Start; drag angles are measured around this point, not
    /// around the reel's own position.
    /// </summary>
    private int centerX;

    private int centerY;

    /// <summary>
    /// Multiplied by Time.deltaTime to give the Slerp fraction for easing the reel.
    /// </summary>
    private int SPEED;

    /// <summary>
    /// Local x/y scale for a number sprite whose value has one digit; TWO_DIGITS is used for values
    /// above 9.
    /// </summary>
    private float ONE_DIGIT;

    private float TWO_DIGITS;

    /// <summary>
    /// True from a touch's Began phase until no touches remain.
    /// </summary>
    private bool isMoving;

    /// <summary>
    /// True while the active touch lies over the reel's collider; rotation and snapping both depend
    /// on it.
    /// </summary>
    private bool isDetected;

    /// <summary>
    /// Pointer angle in degrees at the start of the current drag; -1 marks that no start angle has
    /// been captured yet.
    /// </summary>
    private float firstAngle;

    private float deltaAngle;

    private float angleDegree;

    /// <summary>
    /// Reel z rotation captured when the drag started; each frame the new z is this base plus
    /// deltaAngle.
    /// </summary>
    private float currentZ;

    private bool reset;

    private bool winEffect;

    private bool timeOver;

    public UnityEngine.GameObject reel;

    public UnityEngine.GameObject[] numbers;

    /// <summary>
    /// Fixed tuning values; firstAngle begins at -1 so the first drag frame records a base angle
    /// instead of rotating.
    /// </summary>
    public MathReel1Script()
    {
        this.SPEED = 5;
        this.ONE_DIGIT = 0.2f;
        this.TWO_DIGITS = 0.65f;
        this.firstAngle = -1f;
        this.deltaAngle = -1f;
        this.reset = true;
    }
    /// <summary>
    /// Screen size is read once here, so the pivot does not follow later resolution or orientation
    /// changes.
    /// </summary>
    public virtual void Start()
    {
        this.centerX = (UnityEngine.Screen.width / 2);
        this.centerY = (UnityEngine.Screen.height / 2);
    }
    /// <summary>
    /// Win and time-over states override input, so the reel cannot be dragged or snapped while
    /// either flag is set.
    /// </summary>
    public virtual void Update()
    {
        if (this.winEffect)
        {
            UnityEngine.Debug.Log("win");
            this.PlayWinEffect();
        }
        else
        {
            if (this.timeOver)
            {
                UnityEngine.Debug.Log("time over");
            }
            else
            {
                this.touchAction();
                this.rotateTouch();
                this.fixAngle();
            }
        }
    }
    /// <summary>
    /// Same touch test as touchAction, except leaving the reel does not clear firstAngle.
    /// </summary>
    public virtual void oldTouchAction()
    {
        if (UnityEngine.Input.touchCount == 1)
        {
            if (UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Began)
            {
                this.isMoving = true;
            }
        }
        if (UnityEngine.Input.touchCount == 0)
        {
            this.isMoving = false;
            this.isDetected = false;
            this.firstAngle = -1f;
        }
        if (this.isMoving)
        {
            UnityEngine.Vector3 screenToWorldPoint = UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.GetTouch(0).position);
            UnityEngine.Vector2 position = new UnityEngine.Vector2(screenToWorldPoint.x, screenToWorldPoint.y);
            if (UnityEngine.Physics2D.OverlapPoint(position) == this.reel.GetComponent<UnityEngine.Collider2D>())
            {
                this.isDetected = true;
            }
            else
            {
                this.isDetected = false;
            }
        }
    }
    /// <summary>
    /// With more than one touch, isMoving keeps its previous value and only touch 0 is read.
    /// </summary>
    public virtual void touchAction()
    {
        if (UnityEngine.Input.touchCount == 1)
        {
            if (UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Began)
            {
                this.isMoving = true;
            }
        }
        // Lifting every finger ends the drag and clears the base angle, so the next drag captures
        // a fresh start.
        if (UnityEngine.Input.touchCount == 0)
        {
            this.isMoving = false;
            this.isDetected = false;
            this.firstAngle = -1f;
        }
        if (this.isMoving)
        {
            UnityEngine.Vector3 screenToWorldPoint = UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.GetTouch(0).position);
            UnityEngine.Vector2 position = new UnityEngine.Vector2(screenToWorldPoint.x, screenToWorldPoint.y);
            // Compares the collider under the touch with the reel's own collider; any other
            // collider, or none, counts as off the reel.
            if (UnityEngine.Physics2D.OverlapPoint(position) == this.reel.GetComponent<UnityEngine.Collider2D>())
            {
                this.isDetected = true;
            }
            else
            {
                this.isDetected = false;
                // Clearing the base angle means that sliding back onto the reel starts a new drag
                // from the current rotation, so the reel does not jump.
                this.firstAngle = -1f;
            }
        }
    }
    /// <summary>
    /// The first frame of a drag only records the base angles, and later frames rotate the reel.
    /// </summary>
    public virtual void rotateTouch()
    {
        if (this.isDetected && this.isMoving)
        {
            this.reset = false;
            if (this.firstAngle != -1f)
            {
                // Sets z absolutely as base z plus the total angle swept since the drag began,
                // rather than adding per-frame steps. For example, a touch starting right of
                // centre (0°) that moves straight above it (90°) gives deltaAngle 90, so a reel
                // that began at 40 goes to 130.
                this.rotateAngle(((int)UnityEngine.Input.GetTouch(0).position.x), ((int)UnityEngine.Input.GetTouch(0).position.y));
                float z = (this.currentZ + this.deltaAngle);
                UnityEngine.Quaternion rotation = this.reel.transform.rotation;
                UnityEngine.Vector3 eulerAngles = rotation.eulerAngles;
                eulerAngles.z = z;
                rotation.eulerAngles = eulerAngles;
                this.reel.transform.rotation = rotation;
            }
            else
            {
                this.setFirstAngle(((int)UnityEngine.Input.GetTouch(0).position.x), ((int)UnityEngine.Input.GetTouch(0).position.y));
                this.currentZ = this.reel.transform.rotation.eulerAngles.z;
            }
        }
    }
    /// <summary>
    /// Mouse version of touchAction: button down starts a drag, button up ends it and clears the
    /// base angle.
    /// </summary>
    public virtual void mouseAction()
    {
        if (UnityEngine.Input.GetMouseButtonDown(0))
        {
            this.isMoving = true;
        }
        if (UnityEngine.Input.GetMouseButtonUp(0))
        {
            this.isMoving = false;
            this.isDetected = false;
            this.firstAngle = -1f;
        }
        if (this.isMoving)
        {
            UnityEngine.Vector3 screenToWorldPoint = UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition);
            UnityEngine.Vector2 position = new UnityEngine.Vector2(screenToWorldPoint.x, screenToWorldPoint.y);
            if (UnityEngine.Physics2D.OverlapPoint(position) == this.reel.GetComponent<UnityEngine.Collider2D>())
            {
                this.isDetected = true;
            }
            else
            {
                this.isDetected = false;
                this.firstAngle = -1f;
            }
        }
    }
    /// <summary>
    /// Mouse version of rotateTouch, using the same base-angle and delta scheme.
    /// </summary>
    public virtual void rotateMouse()
    {
        if (this.isDetected && this.isMoving)
        {
            this.reset = false;
            if (this.firstAngle != -1f)
            {
                this.rotateAngle(((int)UnityEngine.Input.mousePosition.x), ((int)UnityEngine.Input.mousePosition.y));
                float z = (this.currentZ + this.deltaAngle);
                UnityEngine.Quaternion rotation = this.reel.transform.rotation;
                UnityEngine.Vector3 eulerAngles = rotation.eulerAngles;
                eulerAngles.z = z;
                rotation.eulerAngles = eulerAngles;
                this.reel.transform.rotation = rotation;
            }
            else
            {
                this.setFirstAngle(((int)UnityEngine.Input.mousePosition.x), ((int)UnityEngine.Input.mousePosition.y));
                this.currentZ = this.reel.transform.rotation.eulerAngles.z;
            }
        }
    }
    /// <summary>
    /// Snaps only when no drag is active, so the reel moves freely under the finger.
    /// </summary>
    public virtual void fixAngle()
    {
        if (!this.isDetected)
        {
            if (!this.isMoving)
            {
                UnityEngine.Quaternion fixedAngle = this.getFixedAngle();
                // Raw Euler difference with no wrap-around, so z 358 against a target of 0 gives
                // 358 and takes the Slerp branch.
                float difference = System.Math.Abs((this.reel.transform.rotation.eulerAngles.z - fixedAngle.eulerAngles.z));
                // Within 5 degrees the target is set exactly, so the reel lands on it instead of
                // easing toward it without end; for example, z 37 with target 40 jumps to 40.
                if (difference <= 5f)
                {
                    if (this.reel.transform.rotation.eulerAngles.z != fixedAngle.eulerAngles.z)
                    {
                        UnityEngine.Quaternion rotation = this.reel.transform.rotation;
                        UnityEngine.Vector3 eulerAngles = rotation.eulerAngles;
                        eulerAngles.z = fixedAngle.eulerAngles.z;
                        rotation.eulerAngles = eulerAngles;
                        this.reel.transform.rotation = rotation;
                    }
                }
                else
                {
                    // Moves a frame-rate-scaled fraction toward the target; at 60 fps that is
                    // about 0.016 × 5 ≈ 0.08 of the remaining turn per frame.
                    this.reel.transform.rotation = UnityEngine.Quaternion.Slerp(this.reel.transform.rotation, fixedAngle, (UnityEngine.Time.deltaTime * this.SPEED));
                }
            }
        }
    }
    /// <summary>
    /// Atan2 gives the pointer's angle around screen centre in -180..180 degrees, and deltaAngle is
    /// that angle minus the drag's base angle.
    /// </summary>
    public virtual void rotateAngle(int x, int y)
    {
        int dy = (y - this.centerY);
        int dx = (x - this.centerX);
        this.angleDegree = (((float)System.Math.Atan2(dy, dx) * 180f) / UnityEngine.Mathf.PI);
        this.deltaAngle = (this.angleDegree - this.firstAngle);
    }
    public virtual void setFirstAngle(int x, int y)
    {
        int dy = (y - this.centerY);
        int dx = (x - this.centerX);
        this.firstAngle = (((float)System.Math.Atan2(dy, dx) * 180f) / UnityEngine.Mathf.PI);
    }
    /// <summary>
    /// Maps the reel's z to the nearest multiple of 40 inside bands of ±15 degrees; for example, z
    /// 50 falls in 25–55 and gives 40, and z 350 gives 0.
    /// </summary>
    public virtual UnityEngine.Quaternion getFixedAngle()
    {
        float fixedZ = 0f;
        float z = this.reel.transform.rotation.eulerAngles.z;
        if (z > 0f && z < 10f)
        {
            fixedZ = 0f;
        }
        else
        {
            if (z > 25f && z < 55f)
            {
                fixedZ = 40f;
            }
            else
            {
                if (z > 65f && z < 95f)
                {
                    fixedZ = 80f;
                }
                else
                {
                    if (z > 105f && z < 135f)
                    {
                        fixedZ = 120f;
                    }
                    else
                    {
                        if (z > 145f && z < 175f)
                        {
                            fixedZ = 160f;
                        }
                        else
                        {
                            if (z > 185f && z < 215f)
                            {
                                fixedZ = 200f;
                            }
                            else
                            {
                                if (z > 225f && z < 255f)
                                {
                                    fixedZ = 240f;
                                }
                                else
                                {
                                    if (z > 265f && z < 295f)
                                    {
                                        fixedZ = 280f;
                                    }
                                    else
                                    {
                                        if (z > 305f && z < 335f)
                                        {
                                            fixedZ = 320f;
                                        }
                                        else
                                        {
                                            if (z > 345f && z < 360f)
                                            {
                                                fixedZ = 0f;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Only z is set, so any x or y tilt on the reel is dropped when the snap is applied.
        return UnityEngine.Quaternion.Euler(0f, 0f, fixedZ);
    }
    /// <summary>
    /// Eases the reel from its own rotation back to zero, a step each frame.
    /// </summary>
    public virtual void ResetReel()
    {
        UnityEngine.Quaternion zQuaternion = UnityEngine.Quaternion.Euler(0f, 0f, 0f);
        this.reel.transform.rotation = UnityEngine.Quaternion.Slerp(this.reel.transform.rotation, zQuaternion, (UnityEngine.Time.deltaTime * this.SPEED));
    }
    /// <summary>
    /// Reports a slot only when z lies within 1 degree of a multiple of 40, so a reel that is still
    /// easing usually returns -1; for example, z 120.4 returns 3.
    /// </summary>
    public virtual int GetValue()
    {
        float z = this.reel.transform.rotation.eulerAngles.z;
        int current = 0;
        if (z >= 0 && z < 1)
        {
            current = 0;
        }
        else
        {
            if (z > 39f && z < 41f)
            {
                current = 1;
            }
            else
            {
                if (z > 79f && z < 81f)
                {
                    current = 2;
                }
                else
                {
                    if (z > 119f && z < 121f)
                    {
                        current = 3;
                    }
                    else
                    {
                        if (z > 159f && z < 161f)
                        {
                            current = 4;
                        }
                        else
                        {
                            if (z > 199f && z < 201f)
                            {
                                current = 5;
                            }
                            else
                            {
                                if (z > 239f && z < 241f)
                                {
                                    current = 6;
                                }
                                else
                                {
                                    if (z > 279f && z < 281f)
                                    {
                                        current = 7;
                                    }
                                    else
                                    {
                                        if (z > 319f && z < 321f)
                                        {
                                            current = 8;
                                        }
                                        else
                                        {
                                            if (z > 359f && z <= 360f)
                                            {
                                                current = 0;
                                            }
                                            else
                                            {
                                                current = -1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Colours are updated on every read, so calling GetValue also highlights the selected
        // slot.
        this.SetColors(current);
        return current;
    }
    /// <summary>
    /// Colours the selected index black and the other eight red; -1 matches none, so all nine turn
    /// red. numbers needs at least 9 entries.
    /// </summary>
    public virtual void SetColors(int current)
    {
        int num = 0;
        while (num < 9)
        {
            if (num == current)
            {
                ((UnityEngine.SpriteRenderer)this.numbers[num].GetComponent(typeof(UnityEngine.SpriteRenderer))).color = UnityEngine.Color.black;
            }
            else
            {
                ((UnityEngine.SpriteRenderer)this.numbers[num].GetComponent(typeof(UnityEngine.SpriteRenderer))).color = UnityEngine.Color.red;
            }
            num = 1 + num;
        }
    }
    /// <summary>
    /// arr and sprites must each hold at least 9 entries, matched by index to numbers.
    /// </summary>
    public virtual void SetNumbers(int[] arr, UnityEngine.Sprite[] sprites)
    {
        int num = 0;
        while (num < 9)
        {
            ((UnityEngine.SpriteRenderer)this.numbers[num].GetComponent(typeof(UnityEngine.SpriteRenderer))).sprite = sprites[num];
            // Values above 9 get the larger scale; only x and y change, and z keeps its current
            // value.
            if (arr[num] > 9)
            {
                UnityEngine.Vector3 localScale = this.numbers[num].transform.localScale;
                localScale.x = this.TWO_DIGITS;
                this.numbers[num].transform.localScale = localScale;
                localScale = this.numbers[num].transform.localScale;
                localScale.y = this.TWO_DIGITS;
                this.numbers[num].transform.localScale = localScale;
            }
            else
            {
                UnityEngine.Vector3 localScale = this.numbers[num].transform.localScale;
                localScale.x = this.ONE_DIGIT;
                this.numbers[num].transform.localScale = localScale;
                localScale = this.numbers[num].transform.localScale;
                localScale.y = this.ONE_DIGIT;
                this.numbers[num].transform.localScale = localScale;
            }
            num = 1 + num;
        }
    }
    /// <summary>
    /// Clearing winEffect and timeOver lets Update go back to the touch pipeline on the next frame.
    /// </summary>
    public virtual void Reset()
    {
        this.reset = true;
        this.winEffect = false;
        this.timeOver = false;
    }
    public virtual void StartWinEffect()
    {
        this.winEffect = true;
    }
    /// <summary>
    /// Turns a fixed 10 degrees per call, so the spin speed depends on frame rate.
    /// </summary>
    public virtual void PlayWinEffect()
    {
        this.reel.transform.Rotate(0f, 0f, 10f);
    }
    /// <summary>
    /// z is truncated to int, so a rotation below 1 degree, such as 0.7, counts as zero and is left
    /// alone.
    /// </summary>
    public virtual void ResetReelRotation()
    {
        int z = ((int)this.reel.transform.rotation.eulerAngles.z);
        UnityEngine.Quaternion zQuaternion = UnityEngine.Quaternion.Euler(0f, 0f, 0f);
        if (z != 0)
        {
            // The extra ×50 makes the fraction 250 × deltaTime, which at 60 fps is about 4; Slerp
            // clamps this to 1, so the reel resets in one frame.
            this.reel.transform.rotation = UnityEngine.Quaternion.Slerp(this.reel.transform.rotation, zQuaternion, ((UnityEngine.Time.deltaTime * this.SPEED) * 50));
        }
    }
    /// <summary>
    /// Lets callers check whether a finger is down, without regard to whether it is over the reel.
    /// </summary>
    public virtual bool checkIsMoving()
    {
        return this.isMoving;
    }
    public virtual void setTimeOver(bool state)
    {
        this.timeOver = state;
    }
}
