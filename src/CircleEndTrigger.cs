/*
 * Detects the finish line. The first non-trigger collider on the target layer sets
 * racingTrackFinish, and the finish logic runs once. If a ParkZone exists, the boat looks at it
 * and no win is scheduled here. Otherwise the look target is cleared and, unless the lose menu is
 * showing, the win flag is set after winDelay, the black mask flashes and the win sound plays.
 * While triggerCamera is enabled it turns each frame to face the ship camera's target.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CircleEndTrigger : MonoBehaviour
{
    public bool racingTrackFinish;
    public string targetPlayerLayer = "Yatch";

    public Camera triggerCamera;

    private static CircleEndTrigger _instance;
    public float winDelay = 1;
    public BuoyMaker buoyMaker;
    public AudioSource winSound;

    public static CircleEndTrigger GetSingle()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        CheckParentBuoyMaker();
    }

    void Update()
    {
        if (triggerCamera.enabled)
        {
            triggerCamera.transform.LookAt(DW_BoatController.GetSingle().shipCamera.target);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // The flag is set before the finish logic runs, so a second boat collider entering cannot
        // trigger the finish again.
        if (!racingTrackFinish)
        {
            if ((!other.isTrigger) && (other.gameObject.layer == LayerMask.NameToLayer(targetPlayerLayer)))
            {
                racingTrackFinish = true;
                SetRacingTrackFinish();
            }
        }
    }

    public void SetRacingTrackFinish()
    {
        Debug.Log("SetRacingTrackFinish");
        if (ParkZone.GetInstance() != null)
        {
            DW_BoatController.GetSingle().boatLookPark.SetLookTarget(ParkZone.GetInstance().transform);
        }
        else
        {
            DW_BoatController.GetSingle().boatLookPark.SetLookTarget(null);

            // A loss whose menu is already showing takes priority, so no win is scheduled.
            if (!GameRunCtrl.GetSingle().lose.menuStateInShowState)
            {
                // The DOTween delayed call sets iswin only after winDelay seconds, which gives the
                // mask and sound a head start.
                DOVirtual.DelayedCall(winDelay, SetWin);

                ToggleTriggerCamera(true);

                PlayWinSound();
            }
        }
    }

    void PlayWinSound()
    {
        winSound.mute = !Main.GetSingle().isSoundOn;
        winSound.volume = 1;
        winSound.Play();
    }

    public void CheckParentBuoyMaker()
    {
        if (buoyMaker == null)
        {
            // With no BuoyMaker assigned, the one on the parent object is used.
            buoyMaker = transform.parent.gameObject.GetComponent<BuoyMaker>();
        }
    }

    public void ToggleTriggerCamera(bool flag)
    {
        // CameraTurnControl keeps the mask to a single flash.
        CameraTurnControl.GetInstance().FlashBlackMask();
    }

    public void SetWin()
    {
        Main.GetSingle().gamerunctrl.iswin = true;
    }
}
