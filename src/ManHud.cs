/*
 * Drives the on-foot HUD: the health bar, weapon slot icons and counts, primary or secondary
 * selection highlight, and the button for calling the selected vehicle. It also runs two virtual
 * thumbpads split at the screen's horizontal midpoint. UI press and release events arm or disarm
 * each pad through the down and up methods. While a pad is armed, Update moves its knob with the
 * touch and writes a normalized ground-plane direction into leftPadDir or rightPadDir for other
 * code to read.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ManHud : MonoBehaviour {
    
    public Image imgHP;

    [Header("slot")]
    public Text textGreCount;
    public Image imgPri;
    public Image imgSec;
    public Text textSecBulletCount;
    public Image imgSelectPri;
    public Image imgSelectSec;
    public Text textPri;
    public Text textSec;
    public GameObject buttonCarEnable;

    [Header("icon")]
    public Sprite iconEmpty;

    [Header("pad")]
    public Image imgLeftPadBG;
    public Image imgLeftPad;
    public Image imgRightPadBG;
    public Image imgRightPad;
    /// <summary>
    /// Only x is set; it is the screen midpoint separating left-pad touches from right-pad touches.
    /// </summary>
    Vector3 center;
    /// <summary>
    /// These are set by the pad down and up callbacks. A moving touch steers a pad only while that
    /// pad's flag is set.
    /// </summary>
    bool isLeftPadDown, isRightPadDown;
    /// <summary>
    /// This is a unit direction on the XZ plane, or zero after leftPadUp.
    /// </summary>
    public Vector3 leftPadDir;
    public Vector3 rightPadDir;

    void Start()
    {
        // The midpoint is computed once, at Start, from the screen width at that time.
        center.x = Screen.width / 2.0f;
        checkCarButton();
    }

    void Update()
    {
        // Only moved touches do work here; pressing and releasing are handled by the pad
        // callbacks, not by touch phases.
        for(int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    break;
                case TouchPhase.Moved:
                    {
                        // The strict comparisons mean a touch exactly on the midpoint steers
                        // neither pad.
                        if(touch.position.x < center.x && isLeftPadDown)
                        {
                            imgLeftPad.GetComponent<RectTransform>().position = touch.position;
                            // This is the knob's offset from the pad background's centre;
                            // normalizing keeps only the direction, so drag distance does not
                            // matter.
                            Vector3 tmp = imgLeftPad.GetComponent<RectTransform>().position - imgLeftPadBG.GetComponent<RectTransform>().position;
                            tmp.Normalize();
                            // Screen x maps to world x, and screen y maps to world z, with y
                            // zeroed. A drag offset of (30, 40) gives (0.6, 0, 0.8).
                            leftPadDir.x = tmp.x;
                            leftPadDir.y = 0;
                            leftPadDir.z = tmp.y;
                        }
                        else if(touch.position.x > center.x && isRightPadDown)
                        {
                            imgRightPad.GetComponent<RectTransform>().position = touch.position;
                            Vector3 tmp = imgRightPad.GetComponent<RectTransform>().position - imgRightPadBG.GetComponent<RectTransform>().position;
                            tmp.Normalize();
                            rightPadDir.x = tmp.x;
                            rightPadDir.y = 0;
                            rightPadDir.z = tmp.y;
                        }
                    }
                    break;
                case TouchPhase.Ended:
                    break;
            }
        }
    }

    public void leftPadDown()
    {
        isLeftPadDown = true;
    }

    public void leftPadUp()
    {
        isLeftPadDown = false;
        // Returns the knob to its anchor and clears the direction, so readers see no input once
        // the finger lifts.
        imgLeftPad.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        leftPadDir = Vector3.zero;
    }

    public void rightPadDown()
    {
        isRightPadDown = true;
    }

    public void rightPadUp()
    {
        isRightPadDown = false;
        // Recentres the right knob on release.
        imgRightPad.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    public void setHP(float curh, float maxh)
    {
        float r = curh / maxh;
        Vector2 vec = imgHP.rectTransform.sizeDelta;
        // Uses the same 300-unit full width as the vehicle bar, so curh / maxh of 0.5 gives 150;
        // maxh must be nonzero.
        vec.x = 300.0f * r;
        imgHP.rectTransform.sizeDelta = vec;
    }
    
    public void setGreCount(int c)
    {
        // Displayed as "x" followed by the count, for example "x3".
        textGreCount.text = "x" + c;
    }

    public void setPriSlotIcon(Sprite icon)
    {
        // A null sprite shows the empty-slot icon instead of a blank image.
        if(icon == null)
            imgPri.sprite = iconEmpty;
        else
            imgPri.sprite = icon;
    }

    public void setSecSlotIcon(Sprite icon)
    {
        if(icon == null)
            imgSec.sprite = iconEmpty;
        else
            imgSec.sprite = icon;
    }

    public void setSecBulletCount(int c)
    {
        textSecBulletCount.text = "x" + c;
    }

    public void selectPri()
    {
        // Exactly one selection marker is active. The selected slot's label gets the highlight
        // colour and the other label turns black.
        imgSelectPri.gameObject.SetActive(true);
        imgSelectSec.gameObject.SetActive(false);
        textPri.color = new Color32(0, 160, 255, 255);
        textSec.color = new Color32(0, 0, 0, 255);
    }

    public void selectSec()
    {
        imgSelectPri.gameObject.SetActive(false);
        imgSelectSec.gameObject.SetActive(true);
        textPri.color = new Color32(0, 0, 0, 255);
        textSec.color = new Color32(0, 160, 255, 255);        
    }


    public void createCar()
    {
        PlayerManager.instance.useCar();
        // Once a car is used, the button stays hidden until checkCarButton runs again.
        buttonCarEnable.SetActive(false);
    }

    public void checkCarButton()
    {
        // No selected vehicle means no car button.
        if (DataManager.instance.getCurSelVehicleType() == VehicleType.No)
            buttonCarEnable.SetActive(false);
        else
            buttonCarEnable.SetActive(true);
    }
}
