/*
 * Moves a SmoothFollow camera to a win view or a lose view when GameRunCtrl reports that the game
 * has ended, and flashes a black mask on that switch. Awake stores the instance for static access.
 * Start adds any extra views to the follow camera's list. After a loss, the lose view waits
 * overViewRotationDelay seconds of unscaled time and then orbits by advancing angleOffset each
 * frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraTurnControl : MonoBehaviour
{
    public string winCameraName;
    public string overCameraName;
    public SmoothFollow cameraFollow;
    public GameRunCtrl gameRunCtrl;

    public bool hasFlashBlackMasker = false;

    public  List<SmoothFollowData> additionView = new List<SmoothFollowData>();

    public float overViewRotationDelay = 1;
	public float overViewRotationSpeed = 30;

    private static CameraTurnControl _instance;

    public static CameraTurnControl GetInstance()
    {
        return _instance;
    }

    public void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        gameRunCtrl = GameRunCtrl.GetSingle();

        for (int index = 0; index < additionView.Count; ++index)
        {
            // A view is added only when ReturnCamera gives null for its name, so a name the follow
            // camera already has is not added a second time.
            if (cameraFollow.ReturnCamera(additionView[index].name) == null)
            {
                cameraFollow.cameraList.Add(additionView[index]);
            }
        }
    }
    void Update()
    {
        // Free mode also counts as a win once the game timer reaches zero.
        if(gameRunCtrl.iswin || (gameRunCtrl.inFreeMode && gameRunCtrl.gameTime <= 0))
        {
            if (cameraFollow.cameraName != winCameraName)
            {
                cameraFollow.ChangeCameraByName(winCameraName);

                if (!GetInstance().hasFlashBlackMasker)
                {
                    GetInstance().FlashBlackMask();
                }
            }
            else
            {
                cameraFollow.UpdateCamera(false, true);
            }
        }
        if(gameRunCtrl.isLose)
        {
            if (cameraFollow.cameraName != overCameraName)
            {
                cameraFollow.ChangeCameraByName(overCameraName);
                FlashBlackMask();
            }
            // Unscaled time lets the countdown and the orbit keep moving even when Time.timeScale
            // is zero.
            overViewRotationDelay -= Time.unscaledDeltaTime;
            if (overViewRotationDelay <= 0)
            {
                // Pinning the delay at -1 keeps it from growing more negative each frame while it
                // still passes the check.
                overViewRotationDelay = -1;
                cameraFollow.angleOffset += overViewRotationSpeed * Time.unscaledDeltaTime;
                // Wraps the angle into 0 to 360, for example 359.8 plus 30 × 0.02 gives 360.4,
                // which becomes 0.4.
                cameraFollow.angleOffset = Mathf.Repeat(cameraFollow.angleOffset, 360);
                cameraFollow.UpdateCamera(true, false);
            }
        }
    }

    public void FlashBlackMask()
    {
        // The flag makes later calls do nothing, so the mask tween plays only once until the flag
        // is cleared.
        if (!hasFlashBlackMasker)
        {
            UITween.ShowTween("BlackMask");
            hasFlashBlackMasker = true;
        }
    }
}
