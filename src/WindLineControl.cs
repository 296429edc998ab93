/*
 * Turns child trail renderers on and off at random while the ship is fast enough. Two lists split
 * the trails into enabled and disabled. Callers remove a trail from its source list, then
 * SetTrailRenderEnable or SetTrailRenderDisable toggle the renderer and add it to the other list.
 * FreshTrailRenderDisableList fills both lists from the children's current enabled state. Update
 * does nothing while GameRunCtrl reports a pause.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindLineControl : MonoBehaviour
{
    public int minEnableCount = 2;
    public DW_BoatController ship;
    public float currentMoveSpeed;
    public Vector2 speedRange;
    public float enableInterval;
    public float enableIntervalLeft;
    public float disableInterval;
    public float disableIntervalLeft;
    public List<TrailRenderer> enableTrailRenders = new List<TrailRenderer>();
    public List<TrailRenderer> disableTrailRenders = new List<TrailRenderer>();
    public TrailRenderer tempTrailRenderer;
    public GameRunCtrl gameRunCtrl;
    void Start()
    {
        gameRunCtrl = GameRunCtrl.GetSingle();
    }

    void Update()
    {
        if(gameRunCtrl.ispause == false)
        {
            currentMoveSpeed = ship.MovementSpeed;
            // Above speedRange.x, one disabled trail is turned on per frame until minEnableCount
            // are on. At or below it, all trails turn off and the timers below do not run.
            if (currentMoveSpeed > speedRange.x)
            {
                if (enableTrailRenders.Count < minEnableCount)
                {
                    RandomSetTrailRenderEnable();
                }
            }
            else
            {
                SetAllTrailRenderDisable();
                return;
            }
            // The two timers run on their own, counting down by frame time. Each fires on the
            // first frame at or below zero, then resets to the full interval; any overshoot is not
            // carried over.
            if (enableIntervalLeft <= 0)
            {
                enableIntervalLeft = enableInterval;
                RandomSetTrailRenderEnable();
            }
            else
            {
                enableIntervalLeft -= Time.deltaTime;
            }

            if (disableIntervalLeft <= 0)
            {
                disableIntervalLeft = disableInterval;
                RandomSetTrailRenderDisable();
            }
            else
            {
                disableIntervalLeft -= Time.deltaTime;
            }
        }
    }
    /// <summary>
    /// The integer Random.Range excludes its upper bound, so any index from 0 to Count-1 can be
    /// picked. Nothing happens when every trail is already on.
    /// </summary>
    void RandomSetTrailRenderEnable()
    {
        if(disableTrailRenders.Count > 0)
        {
            tempTrailRenderer = disableTrailRenders[Random.Range(0, disableTrailRenders.Count)];
            disableTrailRenders.Remove(tempTrailRenderer);
            SetTrailRenderEnable(tempTrailRenderer);
        }
    }
    void RandomSetTrailRenderDisable()
    {
        if (enableTrailRenders.Count > 0)
        {
            tempTrailRenderer = enableTrailRenders[Random.Range(0, enableTrailRenders.Count)];
            enableTrailRenders.Remove(tempTrailRenderer);
            SetTrailRenderDisable(tempTrailRenderer);
        }
    }
    public void SetTrailRenderEnable(TrailRenderer targetTrail)
    {
        targetTrail.enabled = true;
        // The Contains checks keep a trail from being listed twice when these public methods are
        // called directly.
        if (!enableTrailRenders.Contains(targetTrail))
        {
            enableTrailRenders.Add(targetTrail);
        }
    }
    public void SetTrailRenderDisable(TrailRenderer targetTrail)
    {
        targetTrail.enabled = false;
        if(!disableTrailRenders.Contains(targetTrail))
        {
            disableTrailRenders.Add(targetTrail);
        }
    }
    [ContextMenu("SetAllTrailRenderEnable")]
    public void SetAllTrailRenderEnable()
    {
        // Runs from the end because each step removes the current element from the list being
        // walked.
        for(int i = disableTrailRenders.Count - 1; i >= 0; i--)
        {
            tempTrailRenderer = disableTrailRenders[i];
            disableTrailRenders.Remove(tempTrailRenderer);
            SetTrailRenderEnable(tempTrailRenderer);
        }
    }
    [ContextMenu("SetAllTrailRenderDisable")]
    public void SetAllTrailRenderDisable()
    {
        for(int i = enableTrailRenders.Count - 1; i >= 0 ; i--)
        {
            tempTrailRenderer = enableTrailRenders[i];
            enableTrailRenders.Remove(tempTrailRenderer);
            SetTrailRenderDisable(tempTrailRenderer);
        }
    }
    [ContextMenu("FreshTrailRenderDisableList")]
    public void FreshTrailRenderDisableList()
    {
        enableTrailRenders.Clear();
        disableTrailRenders.Clear();
        disableTrailRenders.AddRange(gameObject.GetComponentsInChildren<TrailRenderer>());
        // Enabled trails are moved out of the disabled list; i-- makes up for RemoveAt shifting
        // the next item into slot i.
        for (int i = 0; i < disableTrailRenders.Count; i++)
        {
            if (disableTrailRenders[i].enabled)
            {
                enableTrailRenders.Add(disableTrailRenders[i]);
                disableTrailRenders.RemoveAt(i);
                i--;
            }
        }
    }
}
