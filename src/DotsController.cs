/*
 * Runs a trace-the-dots exercise for one letter. Init reads the letter number from the GameObject
 * name, asks DotsLevels how many lines the letter has, and loads the first line. DotTouched
 * advances through the current line only when dots are touched in the expected order, and reports
 * any other dot to DotsPlayScript. Finishing a line loads the next one; finishing the last line
 * starts OnAlphaComplete, which speaks the letter, sets off effects on the dots, flings them and
 * then opens the next letter. Animate is a separate coroutine that lights each line's dots in
 * order as a demonstration.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class DotsController : MonoBehaviour
{
    /// <summary>
    /// Index into dotsOrder of the dot expected next.
    /// </summary>
    private int nextDot;
    private int[] dotsOrder;
    private int numOfLines;
    /// <summary>
    /// Starts at 0 and is incremented before each fetch, so lines are numbered from 1.
    /// </summary>
    private int currentLine;
    private bool lineComplete;
    private bool isCompleteAnimationOn;
    private DotsLevels dotsLevel;
    private int alpha;
    private bool isAlphaCompleted;
    private bool startTouch;
    private bool onStart = true;
    public virtual void Start()
    {
        dotsLevel = (DotsLevels)GetComponent("DotsLevels");
        Init();
    }
    public virtual void Init()
    {
        dotsLevel = (DotsLevels)GetComponent("DotsLevels");
        // A name such as "alpha_3" gives 3; any name that does not parse to an integer makes
        // int.Parse throw.
        alpha = int.Parse(name.Replace("alpha_", System.String.Empty));
        numOfLines = dotsLevel.GetNumberOfLines(alpha);
        // Init resets neither currentLine nor nextDot, so each call after the first loads the line
        // after the current one.
        LoadLine();
    }
    public virtual void LoadLine()
    {
        nextDot = 0;
        currentLine++;
        dotsOrder = dotsLevel.GetDotsLine(alpha, currentLine);
    }
    /// <summary>
    /// Returns the current line's dots to the resting blue that Animate also restores.
    /// </summary>
    public virtual void ResetLine()
    {
        for (int i = 0; i < dotsOrder.Length; i++)
        {
            Transform dot = transform.Find("dot_" + dotsOrder[i]);
            UnityEngine.UI.Image image = dot.gameObject.GetComponent("Image") as UnityEngine.UI.Image;
            image.color = new Color(0.33f, 0.58f, 0.82f, 1f);
        }
    }
    /// <summary>
    /// For each line, lights its dots green one every 0.1 s, waits 0.2 s, turns them all back to
    /// blue at once, then waits another 0.2 s. For example, 2 lines of 3 dots take about 0.2 + 2 ×
    /// (0.3 + 0.2 + 0.2) = 1.6 s.
    /// </summary>
    public virtual System.Collections.IEnumerator Animate()
    {
        if (gameObject == null)
        {
            yield break;
        }
        yield return new WaitForSeconds(0.2f);
        for (int curLine = 1; curLine <= numOfLines; curLine++)
        {
            // This local shadows the field, so the demonstration leaves the player's progress on
            // the current line untouched.
            int[] dotsOrder = dotsLevel.GetDotsLine(alpha, curLine);
            int i = 0;
            while (i < dotsOrder.Length)
            {
                // Uses Unity's overloaded equality, which stays true until the component is
                // destroyed.
                if (this != null)
                {
                    Transform dot = transform.Find("dot_" + dotsOrder[i]);
                    var image = dot.gameObject.GetComponent("Image") as UnityEngine.UI.Image;
                    image.color = new Color(0.64f, 1f, 0.57f, 1f);
                    yield return new WaitForSeconds(0.1f);
                }
                i++;
            }
            yield return new WaitForSeconds(0.2f);
            i = 0;
            while (i < dotsOrder.Length)
            {
                if (this != null)
                {
                    Transform dot = transform.Find("dot_" + dotsOrder[i]);
                    var image = dot.gameObject.GetComponent("Image") as UnityEngine.UI.Image;
                    image.color = new Color(0.33f, 0.58f, 0.82f, 1f);
                }
                i++;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
    /// <summary>
    /// Ignores touches once the letter is complete. With dotsOrder {4, 7, 2}, touching dot_4 and
    /// then dot_7 sets nextDot to 2; touching dot_2 then makes it 3, equal to Length, and the line
    /// completes. A wrong dot leaves nextDot unchanged.
    /// </summary>
    public virtual void DotTouched(string id)
    {
        if (!isAlphaCompleted)
        {
            // Cleared on every touch, so a touch-up partway through a line counts as a mistake;
            // only OnLineComplete sets it back.
            lineComplete = false;
            string nextDotId = "dot_" + dotsOrder[nextDot];
            if (id == nextDotId)
            {
                nextDot++;
            }
            else
            {
                DotsPlayScript dotsPlay = (DotsPlayScript)Camera.main.GetComponent("DotsPlayScript");
                dotsPlay.WrongDot(id);
            }
            if (nextDot == dotsOrder.Length)
            {
                OnLineComplete();
            }
        }
    }
    /// <summary>
    /// Releasing the pointer before the line is finished is reported as a wrong dot.
    /// </summary>
    public virtual void DotTouchUp(string id)
    {
        if (!lineComplete)
        {
            isAlphaCompleted = false;
            DotsPlayScript dotsPlay = (DotsPlayScript)Camera.main.GetComponent("DotsPlayScript");
            dotsPlay.WrongDot(id);
        }
    }
    public virtual void PaperTouch()
    {
    }
    public virtual void OnLineComplete()
    {
        lineComplete = true;
        // Completion starts only on the last line; otherwise LoadLine moves to the next line and
        // resets nextDot to 0.
        if (currentLine == numOfLines)
        {
            StartCoroutine(OnAlphaComplete());
        }
        else
        {
            LoadLine();
        }
    }
    /// <summary>
    /// Speaks the letter and sets off effects at once, flings the dots at 0.8 s and opens the next
    /// letter at 2.8 s. The flag stays true for that whole span, and CheckAlphaCompleteAnimation
    /// reports it.
    /// </summary>
    public virtual System.Collections.IEnumerator OnAlphaComplete()
    {
        isCompleteAnimationOn = true;
        isAlphaCompleted = true;
        SayAlpha();
        BombAlpha();
        yield return new WaitForSeconds(0.8f);
        FlyAlpha();
        yield return new WaitForSeconds(2);
        DotsPlayScript dotsPlay = (DotsPlayScript)Camera.main.GetComponent("DotsPlayScript");
        dotsPlay.OpenNextAlpha(false);
        isCompleteAnimationOn = false;
    }
    public virtual bool CheckAlphaCompleteAnimation()
    {
        return isCompleteAnimationOn;
    }
    public virtual void BombAlpha()
    {
        BoomScript boomScript = (BoomScript)GetComponent("BoomScript");
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform curDot = transform.GetChild(i);
            // The integer Random.Range excludes its upper bound, so boomType ranges from 12 to 19,
            // and every one of those codes has a case in Bombing.
            int boomType = UnityEngine.Random.Range(12, 19 + 1);
            if (curDot.gameObject.name != "paper")
            {
                UnityEngine.GameObject boomObj = boomScript.Bombing(boomType, new UnityEngine.Vector3(0, 0, 0));
                boomObj.transform.SetParent(curDot);
                // A local z of -1 places the effect just in front of its dot.
                boomObj.transform.localPosition = new UnityEngine.Vector3(0, 0, -1);
                boomObj.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
            }
        }
    }
    public virtual void FlyAlpha()
    {
        var angles = new UnityEngine.Vector3[] { new UnityEngine.Vector3(10, 50, 0), new UnityEngine.Vector3(70, 25, 10), new UnityEngine.Vector3(25, 25, 270) };
        var directions = new UnityEngine.Vector2[] { new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(1, 0), new UnityEngine.Vector2(0, 1), new UnityEngine.Vector2(1, 1), new UnityEngine.Vector2(-1, 0), new UnityEngine.Vector2(0, -1), new UnityEngine.Vector2(-1, -1) };
        // Is either 0 or 1 and chooses between a patterned spread and a fully random one.
        int decider = UnityEngine.Random.Range(0, 2);
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform curDot = transform.GetChild(i);
            if (curDot.gameObject.name != "paper")
            {
                curDot.gameObject.AddComponent<Rigidbody2D>();
                Rigidbody2D rb = curDot.gameObject.GetComponent<Rigidbody2D>();
                if (decider != 0)
                {
                    // Only the first six directions are reachable through i % 6, and angles cycle
                    // through i % 3. Child 7, for example, gets directions[1] = (1, 0) and
                    // angles[1]. Children where i % 6 is 0 receive the zero vector and so get no
                    // push.
                    rb.AddForce(directions[i % 6] * UnityEngine.Random.Range(300, 400));
                    curDot.transform.eulerAngles = angles[i % 3];
                }
                else
                {
                    rb.AddForce(directions[UnityEngine.Random.Range(0, directions.Length)] * UnityEngine.Random.Range(300, 400));
                    curDot.transform.eulerAngles = angles[UnityEngine.Random.Range(0, angles.Length)];
                }
            }
        }
    }
    public virtual void SayAlpha()
    {
        SoundEngine sndEngine = (SoundEngine)Camera.main.GetComponent("SoundEngine");
        sndEngine.TalkAlpha(alpha, false);
    }
    /// <summary>
    /// Gives each dot except "paper" a Rigidbody2D with a gravity scale between 1 and 2, so the
    /// dots fall at different speeds.
    /// </summary>
    public virtual void Drop()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform curDot = transform.GetChild(i);
            if (curDot.gameObject.name != "paper")
            {
                curDot.gameObject.AddComponent<Rigidbody2D>();
                Rigidbody2D rb = curDot.gameObject.GetComponent<Rigidbody2D>();
                rb.gravityScale = UnityEngine.Random.Range(1.0f, 2.0f);
            }
        }
    }
}
