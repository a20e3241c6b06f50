/*
 * Plays an open or close animation on a target panel by tweening its alpha and local position with
 * NGUI, and tracks when it finishes through a small state value. initialization(type) hides the
 * panel and chooses open or close, and start() shows the panel and launches whichever tweens are
 * needed. Each tween it launches raises a counter, and that tween's finish callback lowers it
 * again. While the state is ACTION, Update moves it to END once the counter reaches zero, and
 * callers can read this through state.
 */
using UnityEngine;

public class vhs_TweenAction : MonoBehaviour {
    public const int ACTION_TYPE_OPEN = 0;
    public const int ACTION_TYPE_CLOSE = 1;

    public const int ACTION_STATE_NONE = 0;
    public const int ACTION_STATE_INIT = 1;
    public const int ACTION_STATE_START = 2;
    public const int ACTION_STATE_ACTION = 3;
    public const int ACTION_STATE_END = 4;

    private int _type = 0;
    private int _state = 0;
    /// <summary>
    /// Number of tweens still running; start resets it before launching any.
    /// </summary>
    private int _actionCount = 0;
    public int _phase = 0;
    public float _time = 0.0f;          //!< アクションの時間
    public float _alpha = 0.0f;         //!< アクション後のアルファ値
    public float _posX = 0.0f;          //!< アクション後のX座標
    public float _posY = 0.0f;          //!< アクション後のY座標
    public GameObject _targetPanel = null;  //!< アクションさせるオブジェクト

    // Update is called once per frame
    void Update() {
        // ステートベースでアクションさせる処理を記載する
        switch (_state) {
            case ACTION_STATE_NONE:
                break;
            case ACTION_STATE_INIT:
                break;
            case ACTION_STATE_START:
                break;
            case ACTION_STATE_ACTION:
                action();
                break;
            case ACTION_STATE_END:
                break;
        }
    }

    /// <summary>
    /// Lets callers poll for ACTION_STATE_END and also set a state directly.
    /// </summary>
    public int state {
        get {
            return _state;
        }
        set {
            _state = value;
        }
    }

    /// <summary>
    /// 初期設定
    /// </summary>
    /// <param name="type"></param>
    public void initialization(int type) {
        _state = vhs_TweenAction.ACTION_STATE_INIT;
        _type = type;

        // 非表示
        _targetPanel.SetActive(false);
    }

    /// <summary>
    /// アクション開始
    /// </summary>
    public void start() {
        // 利用フラグを一時的にオンにしないと座標コンポーネント等が取得できないためリセット
        _actionCount = 0;

        // ステートを変更する
        _state = vhs_TweenAction.ACTION_STATE_END;

        // 表示する
        _targetPanel.SetActive(true);

        // Alpha
        startTweenAlpha();

        // Position
        startTweenPosition();     
    }

    /// <summary>
    /// アルファ値の切り替え
    /// </summary>
    private void startTweenAlpha() {
        // 変更する必要がない場合、処理を抜ける
        if (_alpha == 1.0f) return;

        // ステートを変更する
        _state = vhs_TweenAction.ACTION_STATE_ACTION;

        // 開始時点アルファ
        float stateAlpha = 1.0f;

        // 終了時点アルファ
        float endAlpha = 1.0f;

        // Open fades from _alpha up to 1, and close fades from 1 down to _alpha. For example, open
        // with _alpha 0 and _time 0.3 fades in from transparent over 0.3 seconds.
        switch (_type) {
            case ACTION_TYPE_OPEN:
                stateAlpha = _alpha;
                break;

            case ACTION_TYPE_CLOSE:
                endAlpha = _alpha;
                break;
        }

        _actionCount++;
        // The zero-duration Begin snaps the panel to the start alpha, and the second Begin on the
        // same tweener runs from there to the end alpha.
        TweenAlpha.Begin(_targetPanel, 0.0f, stateAlpha);   //!< 初期時点アルファ
        TweenAlpha tweenAlpha = TweenAlpha.Begin(_targetPanel, _time, endAlpha);
        tweenAlpha.onFinished = delegate(UITweener t) {
            onFinishTween();
        };
    }

    /// <summary>
    /// Skipped when both _posX and _posY are 0; if the alpha tween was skipped as well, the state
    /// stays at END straight away.
    /// </summary>
    private void startTweenPosition() {
        // 変更する必要がない場合、処理を抜ける
        if ((_posX == 0.0f) && (_posY == 0.0f)) return;

        // ステートを変更する
        _state = vhs_TweenAction.ACTION_STATE_ACTION;

        // 現在の座標
        var nowPos = _targetPanel.transform.localPosition;

        // 開始時の座標
        var statePos = new Vector3(nowPos.x, nowPos.y);

        // 終了時の座標
        var endPos = new Vector3(nowPos.x, nowPos.y);

        // Open slides from (_posX, _posY) into the current position, and close slides from the
        // current position out to (_posX, _posY); z is kept from the current position.
        switch (_type) {
            case ACTION_TYPE_OPEN:
                statePos.x = _posX;
                statePos.y = _posY;
                break;

            case ACTION_TYPE_CLOSE:
                endPos.x = _posX;
                endPos.y = _posY;
                break;
        }

        _actionCount++;
        TweenPosition.Begin(_targetPanel, 0.0f, new Vector3(statePos.x, statePos.y, nowPos.z));   //!< 初期時点位置
        TweenPosition tween = TweenPosition.Begin(_targetPanel, _time, new Vector3(endPos.x, endPos.y, nowPos.z));
        tween.method = UITweener.Method.EaseOut;
        tween.onFinished = delegate(UITweener t) {
            onFinishTween();
        };
    }

    /// <summary>
    /// アクション終了時の呼び出し
    /// </summary>
    private void onFinishTween() {
        // Called once for each finished tween, so when both alpha and position run, the count goes
        // from 2 to 0.
        _actionCount--;
    }

    /// <summary>
    /// ステートベースアクション
    /// </summary>
    private void action() {
        // Waits until every launched tween has reported its finish before ending.
        if (0 < _actionCount) return;
        _state = vhs_TweenAction.ACTION_STATE_END;
    }


}
