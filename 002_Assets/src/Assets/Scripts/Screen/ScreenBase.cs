/*
 * Base class for screens that run their open sequence together with the screen controller.
 * InitializeScreen switches off the child cameras. CreateScreen hides the Panel_Menu child with
 * dragging disabled, switches the cameras back on and reports OnCreateScreen. OnOpenScreen then
 * slides the menu in and fades the view objects before reporting FinishOpenScreen. A failed result
 * recorded by CheckNetworkError in _networkerror makes OnOpenScreen skip the animation and finish
 * at once; the remaining handlers take a button name and switch screens.
 */
using System;
using UnityEngine;

public class vhs_ScreenBase : MonoBehaviour
{
    /// <summary>
    /// Duration in seconds of the slide back to the menu's stored position in OnOpenScreen.
    /// </summary>
    private const float MOVE_FRAME = 0.15f;

    /// <summary>
    /// World-space y limits for SetMenuVisible; items outside -1.5 to 1.5 are deactivated.
    /// </summary>
    private const float MENU_VIEW_TOP = -1.5f;

    private const float MENU_VIEW_BOTTOM = 1.5f;

    public GameObject[] _viewobjects;

    private GameObject _basemenu;

    /// <summary>
    /// Indices of the menu items SetMenuVisible keeps active whatever their position.
    /// </summary>
    protected int _topmenuindex;

    protected int _btmmenuindex;

    protected bool _networkerror;

    protected vhs_ScreenController.SCREEN_ID _returnScreen = vhs_ScreenController.SCREEN_ID.SCREEN_NULL;

    public virtual void InitializeScreen()
    {
        this.SetCameraEnabled(false);
    }

    public virtual void CreateScreen()
    {
        Transform menutransform = this.transform.Find("Camera/Anchor/Panel_Menu");

        if (menutransform != null)
        {
            this._basemenu = menutransform.gameObject;

            UIDraggablePanel draggablePanel = this._basemenu.GetComponent<UIDraggablePanel>();

            if (draggablePanel != null)
            {
                draggablePanel.enabled = false;
            }

            this._basemenu.SetActive(false);
        }

        this.SetCameraEnabled(true);

        vhs_Controller.root.screenController.OnCreateScreen();
    }

    public virtual void OnOpenScreen()
    {
        if (this._networkerror)
        {
            vhs_Controller.root.screenController.FinishOpenScreen();
        }
        else
        {
            bool flag = false;

            if (this._basemenu != null)
            {
                this._basemenu.SetActive(true);

                Vector3 localPosition = this._basemenu.transform.localPosition;

                // A zero-duration tween jumps the menu 540 units to the right. The next tween
                // eases it back to its stored position over MOVE_FRAME, so it slides in from the
                // right.
                TweenPosition.Begin(this._basemenu, 0f, new Vector3(localPosition.x + 540f, localPosition.y, localPosition.z));

                TweenPosition tweenPosition = TweenPosition.Begin(this._basemenu, MOVE_FRAME, new Vector3(localPosition.x, localPosition.y, localPosition.z));

                tweenPosition.method = UITweener.Method.EaseOut;

                // Dragging is enabled only after the slide ends, and FinishOpenScreen is reported
                // from here rather than immediately.
                tweenPosition.onFinished = delegate(UITweener t)
                {
                    UIDraggablePanel draggablePanel = _basemenu.GetComponent<UIDraggablePanel>();
                    
                    if (draggablePanel != null)
                    {
                        draggablePanel.enabled = true;
                    }
                    
                    vhs_Controller.root.screenController.FinishOpenScreen();
                };

                flag = true;
            }

            if (this._viewobjects != null && 0 < this._viewobjects.Length)
            {
                for (int i = 0; i < this._viewobjects.Length; i++)
                {
                    // Each view object snaps to alpha 0 and then fades to 1 over 0.2 seconds; this
                    // fade does not hold back FinishOpenScreen.
                    TweenAlpha.Begin(this._viewobjects[i], 0f, 0f);

                    TweenAlpha.Begin(this._viewobjects[i], 0.2f, 1f);
                }
            }

            // With no menu tween, nothing else reports completion, so FinishOpenScreen is reported
            // here.
            if (!flag)
            {
                vhs_Controller.root.screenController.FinishOpenScreen();
            }
        }
    }

    public virtual void OnFinishScreen()
    {
    }

    public virtual void OnCloseScreen()
    {
    }

    public void SetCameraEnabled(bool enabled)
    {
        int childCount = this.transform.childCount;

        for (int i = 0; i < childCount; i++)
        {
            Transform child = this.transform.GetChild(i);

            if (!(child == null))
            {
                Camera component = child.gameObject.GetComponent<Camera>();

                if (!(component == null))
                {
                    component.enabled = enabled;
                }
            }
        }
    }

    /// <summary>
    /// Items at the top or bottom index are always shown. Any other item is hidden once its world y
    /// leaves -1.5 to 1.5 (y 2.0, for example, deactivates it) and shown again when it comes back
    /// inside. A null GameObject is ignored.
    /// </summary>
    public virtual void SetMenuVisible(int menuindex, GameObject menugo)
    {
        if (menugo != null)
        {
            if (menuindex == _topmenuindex || menuindex == _btmmenuindex)
            {
                if (!menugo.activeSelf)
                {
                    menugo.SetActive(true);
                }
            }
            else if (menugo.transform.position.y < MENU_VIEW_TOP || MENU_VIEW_BOTTOM < menugo.transform.position.y)
            {
                if (menugo.activeSelf)
                {
                    menugo.SetActive(false);
                }
            }
            else if (!menugo.activeSelf)
            {
                menugo.SetActive(true);
            }
        }
    }

    public virtual bool CheckNetworkError(string result, Action<string> listener = null)
    {
        // Any result other than rc_normal counts as an error. Nothing in this class clears the
        // flag afterwards. When no listener is passed, CloseNetworkError, which is empty here, is
        // used as the default.
        if (result != "rc_normal")
        {
            this._networkerror = true;

            if (listener == null)
            {
                listener = new Action<string>(this.CloseNetworkError);
            }

            vhs_Controller.root.networkController.SetErrorListener(listener);

            return true;
        }

        return false;
    }

    public bool GetNetworkError()
    {
        return this._networkerror;
    }

    public virtual void RetryScreen(string buttonname)
    {
        // Reloads the screen by setting the current screen ID again.
        vhs_Controller.root.screenController.SetScreen(vhs_Controller.root.screenController.GetCurrentScreen());
    }

    public virtual void CloseNetworkError(string buttonname)
    {
    }

    public virtual void ReturnToMap(string buttonname)
    {
        vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
    }

    public virtual void ReturnToSubMenu(string buttonname)
    {
        vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_SUBMENU);
    }

    public virtual void ReturnScreen(string buttonname)
    {
        // Does nothing while no return screen has been set.
        if (this._returnScreen != vhs_ScreenController.SCREEN_ID.SCREEN_NULL)
        {
            vhs_Controller.root.screenController.SetScreen(this._returnScreen);
        }
    }
}
