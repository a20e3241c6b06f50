/*
 * Runs a screen-wipe transition with tween components. FadeOut moves four edge panels from offset
 * positions to the origin while the central fade screen shrinks from full size to zero, then tells
 * the screen controller it is done. FadeIn sets all five objects fully opaque and fades them to
 * half alpha. OnWait then fades them to zero and reports back to the same controller. Start must
 * run before either callback fires, because both callbacks use the controller it looks up.
 */
using UnityEngine;

public class vhs_WipeBat : MonoBehaviour {

    public GameObject _fadeScreen;
    public GameObject _screenTop;
    public GameObject _screenBottom;
    public GameObject _screenLeft;
    public GameObject _screenRight;

    /// <summary>
    /// Duration in seconds of the wipe-out; unlike the other timings it is not const.
    /// </summary>
    private float FRAMEOUT = 0.5f ;
    private const float FRAMEIN = 0.3f;
    private const float FRAMEINWAIT = 0.2f;
    private const float MAX_SIZE_W = 5900f;
    private const float MAX_SIZE_H = 3160f;
    private const float START_X = 2750.0f;
    private const float START_Y = 1380f;

    private vhs_ScreenController _screenController;

    // Use this for initialization
    void Start () {
        // Looks the controller up by absolute hierarchy path; if no root object named
        // ScreenController exists, Find returns null and this line throws.
        _screenController = GameObject.Find("/ScreenController").GetComponent<vhs_ScreenController>();
    }

    public void FadeOut()
    {

        // Zero-duration tweens snap each object to full alpha, so a previous fade leaves nothing
        // behind.
        TweenAlpha.Begin(_screenTop, 0,1f);
        TweenAlpha.Begin(_screenBottom, 0,1f);
        TweenAlpha.Begin(_screenLeft, 0,1f);
        TweenAlpha.Begin(_screenRight, 0,1f);
        TweenAlpha.Begin(_fadeScreen, 0,1f);

        //アニメーション
        TweenPosition.Begin(_screenTop, 0, new Vector3(0, START_Y, 1f));
        // Each edge gets a zero-time tween to its start offset, then a FRAMEOUT tween to the
        // origin, so the pieces move in from all four sides at once.
        TweenPosition.Begin(_screenTop, FRAMEOUT, new Vector3(0, 0, 1f)).method = UITweener.Method.EaseOut;
        TweenPosition.Begin(_screenBottom, 0, new Vector3(0, -START_Y, 1f));
        TweenPosition.Begin(_screenBottom, FRAMEOUT, new Vector3(0, 0, 1f)).method = UITweener.Method.EaseOut;
        TweenPosition.Begin(_screenLeft, 0, new Vector3(-START_X, 0, 1f));
        TweenPosition.Begin(_screenLeft, FRAMEOUT, new Vector3(0, 0, 1f)).method = UITweener.Method.EaseOut;
        TweenPosition.Begin(_screenRight, 0, new Vector3(START_X, 0, 1f));
        TweenPosition.Begin(_screenRight, FRAMEOUT, new Vector3(0, 0, 1f)).method = UITweener.Method.EaseOut;
        // The fade screen starts at 5900 by 3160 and shrinks to zero over the same 0.5 seconds.
        TweenScale.Begin(_fadeScreen, 0, new Vector3(MAX_SIZE_W, MAX_SIZE_H, 1f));

        TweenScale tween = TweenScale.Begin(_fadeScreen, FRAMEOUT, new Vector3(0, 0, 1f));
        tween.method = UITweener.Method.EaseOut;

        // Only the scale tween reports completion; it shares FRAMEOUT with the position tweens, so
        // they all end together.
        tween.onFinished = delegate
        {
            _screenController.OnFadeOut();
        };
    }

    public void FadeIn()
    {


        //フェード初期化
        TweenAlpha.Begin(_screenTop, 0,1f);
        // The fade-in has two stages: alpha goes from 1 to 0.5 over 0.2 seconds here, then from
        // 0.5 to 0 over 0.3 seconds in OnWait, 0.5 seconds in total.
        TweenAlpha.Begin(_screenTop, FRAMEINWAIT, 0.5f);
        TweenAlpha.Begin(_screenBottom, 0,1f);
        TweenAlpha.Begin(_screenBottom, FRAMEINWAIT, 0.5f);
        TweenAlpha.Begin(_screenLeft, 0,1f);
        TweenAlpha.Begin(_screenLeft, FRAMEINWAIT, 0.5f);
        TweenAlpha.Begin(_screenRight, 0,1f);
        TweenAlpha.Begin(_screenRight, FRAMEINWAIT, 0.5f);
        TweenAlpha.Begin(_fadeScreen, 0,1f);

        var tween = TweenAlpha.Begin(_fadeScreen, FRAMEINWAIT,0.5f);
        tween.onFinished = delegate
        {
            OnWait();
        };
    }

    /// <summary>
    /// Public, but normally reached through FadeIn's callback; calling it directly skips the first
    /// stage.
    /// </summary>
    public void OnWait()
    {

        TweenAlpha.Begin(_screenTop, 0, 0.5f);
        TweenAlpha.Begin(_screenTop, FRAMEIN, 0f);
        TweenAlpha.Begin(_screenBottom, 0,0.5f);
        TweenAlpha.Begin(_screenBottom, FRAMEIN, 0f);
        TweenAlpha.Begin(_screenLeft, 0, 0.5f);
        TweenAlpha.Begin(_screenLeft, FRAMEIN, 0f);
        TweenAlpha.Begin(_screenRight, 0, 0.5f);
        TweenAlpha.Begin(_screenRight, FRAMEIN, 0f);
        TweenAlpha.Begin(_fadeScreen, 0, 0.5f);

        var tween = TweenAlpha.Begin(_fadeScreen, FRAMEIN, 0f);
        tween.onFinished = delegate
        {
            _screenController.OnFadeIn();
        };
    }
}
