/*
 * Drives a heads-up status display built with NGUI: it shows AP, stress, money, tickets, the day,
 * five parameters, a building level bar, a place board, a face image, two trait icons and two
 * counters on menu buttons. Initialize must run first, because it looks up every widget by
 * absolute scene path and creates the badges; every other method uses those cached references.
 * While _nextTime is scheduled, Update pulls fresh values from vhs_DataPool about once per second
 * and pushes them through the Set* methods. The Update* methods animate a change instead: they
 * attach a vhs_Counter whose callbacks feed intermediate values back into the matching Set*
 * method. The current tutorial phase decides which menu buttons stay usable and whether badges are
 * shown.
 */
using System;
using UnityEngine;

public class vhs_MainStatus : MonoBehaviour
{
  /// <summary>
  /// Values 0–6 double as indices into _pObject and _pPosLabel, and 5 and 6 are special-cased by
  /// UpdateParamValue; only 0–4 fit _paramValue, which holds five entries.
  /// </summary>
  public enum PARAM_ID
  {
    PARAM_1 = 0,
    PARAM_2 = 1,
    PARAM_3 = 2,
    PARAM_4 = 3,
    PARAM_5 = 4,
    PARAM_MONEY = 5,
    PARAM_STRESS = 6,
    PARAM_AP = 7,
    PARAM_TICKET = 8,
    PARAM_BUILDING_LV = 9,
    PARAM_NUM = 10,
  }

  /// <summary>
  /// The order matches _button, so (int)menu indexes the button array directly: SHOP is 4 and
  /// SUBMENU is 5, the buttons the gacha and present badges are placed beside.
  /// </summary>
  public enum MENU
  {
    MAP,
    CHARACTER,
    BATTLE,
    JOB,
    SHOP,
    SUBMENU
  }

  public static class STATUS_TYPE { public const int STATUS_ALL = 0, STATUS_BATTLE = 1; }  // UpdateViewParamStatus: 0=素のパラメータ 1=装備込み(対戦)
  /// <summary>
  /// Same ceiling that SetParamValue and UpdateParamValue apply as a literal 999.
  /// </summary>
  public const int MAX_VALUE_NUM = 999;
  public GameObject _badgePrefab;
  private GameObject _barAp;
  private GameObject _barStress;
  private GameObject _barStressWhite;
  private GameObject _barStressColor;
  private GameObject _barStressWhiteColor;
  private GameObject _stressBgWhite;
  private GameObject _stressGauge;
  /// <summary>
  /// Indexed by PARAM_ID: entries 0–4 are the parameter panels, 5 the money panel and 6 the stress
  /// gauge anchor, so GetParamPosition accepts 0–6.
  /// </summary>
  private GameObject[] _pObject;
  private GameObject[] _pPosLabel;
  private vhs_Number[] _pLabel;
  private vhs_Number _nowAPLabel;
  private vhs_Number _maxAPLabel;
  private vhs_Number _nowStressLabel;
  private UILabel _maxStressLabel;
  private UILabel _nameLabel;
  private vhs_Number _moneyLabel;
  private vhs_Number _dateLabel;
  private vhs_Number _ticketLabel;
  private GameObject _partsMainStatus;
  private GameObject _partsPlace;
  private GameObject _partsMoney;
  private GameObject _partsVampire;
  private UISprite _boardSprite;
  private UITexture _boardTexture;
  private UILabel _sortLabel;
  private GameObject _useGauge;
  private GameObject _stressP;
  private GameObject _stressN;
  private GameObject _stressM;
  private GameObject _stressT;
  private GameObject _partsBuilding;
  private GameObject _barBuildingLevel;
  private GameObject _buildingLevelMax;
  private GameObject _buildingBonusTitle;
  private GameObject _buildingBonus;
  private GameObject _buildingLevelLabel;
  private vhs_NumberBadge _badgeGacha;
  private vhs_NumberBadge _badgePresent;
  private GameObject _iconL;
  private GameObject _iconR;
  private UISprite _spIconL;
  private UISprite _spIconR;
  private string _lastIconL;
  private string _lastIconR;
  private GameObject _iconEquip;
  /// <summary>
  /// Cached parameter values kept apart from the displayed labels; only SetParamValue and
  /// UpdateParamValue write them and SetTempValue snapshots them.
  /// </summary>
  private int[] _paramValue;
  private int _maxAp;
  private int _nowAp;
  private int _maxStress;
  private int _nowStress;
  /// <summary>
  /// -1 until SetStress first runs, which lets that first call through the equality check and sets
  /// the bar colour without a tween.
  /// </summary>
  private int _lastStress;
  private int _maxVampire;
  private int _nowVampire;
  private int _money;
  private int _ticket;
  private float _nowExp;
  private float _minExp;
  private float _maxExp;
  private UIImageButton[] _button;
  private Vector3 _boardpos;
  /// <summary>
  /// Name of the board image currently slid in; cleared to empty so the same name can be shown
  /// again.
  /// </summary>
  private string _lastboard;
  private string _nextboard;
  private bool _isViewBadge;
  private UITexture _facetexture;
  private string _lastface;
  /// <summary>
  /// Selects plain or equipment-including parameters in UpdateParamView, as listed for STATUS_TYPE.
  /// </summary>
  private int _viewparamstatus;
  private Action<string> _listener;
  private int[] _tempValue;
  /// <summary>
  /// Time at or after which Update refreshes; -1 switches the periodic refresh off, and 0 forces
  /// one on the next frame.
  /// </summary>
  private float _nextTime = -1f;
  private bool _buttonEnabled = true;

  public void Initialize(Action<string> listener = null)
  {
    gameObject.SetActive(true);
    _listener = listener;
    // Every lookup uses an absolute hierarchy path, so the /MainStatus object tree must already
    // exist with these exact names or the later GetComponent calls fail.
    _partsMainStatus = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus");
    _partsPlace = GameObject.Find("/MainStatus/Camera/Anchor/Panel_Place");
    _barAp = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Main/Bar_Ap");
    _stressGauge = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Main/StressGauge");
    _barStress = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Main/StressGauge/Bar_Stress");
    _barStressWhite = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Main/StressGauge/Bar_Stress_White");
    _barStressColor = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Main/StressGauge/Bar_Stress/Foreground");
    _barStressWhiteColor = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Main/StressGauge/Bar_Stress_White/Foreground");
    _stressBgWhite = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Main/StressGauge/Stress_Bg_White");
    _nameLabel = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Main/Label_Name").GetComponent<UILabel>();
    _nowAPLabel = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Numbers_Ap_Now").GetComponent<vhs_Number>();
    _maxAPLabel = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Numbers_Ap_Max").GetComponent<vhs_Number>();
    _nowStressLabel = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Numbers_Stress").GetComponent<vhs_Number>();
    _dateLabel = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Numbers_Date").GetComponent<vhs_Number>();
    _moneyLabel = GameObject.Find("/MainStatus/Camera/Anchor/Panel_Money/Numbers_Money").GetComponent<vhs_Number>();
    _ticketLabel = GameObject.Find("/MainStatus/Camera/Anchor/Panel_Ticket/Numbers_Ticket").GetComponent<vhs_Number>();
    _boardTexture = GameObject.Find("/MainStatus/Camera/Anchor/Panel_Place/Texture").GetComponent<UITexture>();
    _sortLabel = GameObject.Find("/MainStatus/Camera/Anchor/Panel_Sort/Button_Sort/Label").GetComponent<UILabel>();
    _stressP = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Main/Stress/Stress_Percent");
    _stressN = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Numbers_Stress");
    _stressM = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Main/Stress/Stress_Max");
    _stressT = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Main/Stress/Stress_Message");
    _partsBuilding = GameObject.Find("/MainStatus/Camera/Anchor/Panel_BuildingLevel");
    _barBuildingLevel = GameObject.Find("/MainStatus/Camera/Anchor/Panel_BuildingLevel/Bar_BuildingLevel");
    _buildingLevelMax = GameObject.Find("/MainStatus/Camera/Anchor/Panel_BuildingLevel/Sprite_MAX");
    _buildingLevelLabel = GameObject.Find("/MainStatus/Camera/Anchor/Panel_BuildingLevel/Numbers_BuildingLevel");
    _buildingBonus = GameObject.Find("/MainStatus/Camera/Anchor/Panel_BuildingLevel/Board_Bonus");
    _buildingBonusTitle = GameObject.Find("/MainStatus/Camera/Anchor/Panel_BuildingLevel/Board_Bonus/Sprite_BonusTitle");
    _iconEquip = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Main/IconEquip");
    // Order follows PARAM_ID: five parameter panels, then money (5) and the stress gauge (6).
    _pObject = new GameObject[7]
    {
      GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Param_0"),
      GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Param_1"),
      GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Param_2"),
      GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Param_3"),
      GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Param_4"),
      GameObject.Find("/MainStatus/Camera/Anchor/Panel_Money/Pos_Money"),
      GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Main/StressGauge/Position")
    };
    _pPosLabel = new GameObject[7]
    {
      GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Param_0/Numbers"),
      GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Param_1/Numbers"),
      GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Param_2/Numbers"),
      GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Param_3/Numbers"),
      GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Param_4/Numbers"),
      GameObject.Find("/MainStatus/Camera/Anchor/Panel_Money/Numbers_Money"),
      GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Main/StressGauge/Bar_Stress")
    };
    _pLabel = new vhs_Number[5]
    {
      GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Param_0/Numbers").GetComponent<vhs_Number>(),
      GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Param_1/Numbers").GetComponent<vhs_Number>(),
      GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Param_2/Numbers").GetComponent<vhs_Number>(),
      GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Param_3/Numbers").GetComponent<vhs_Number>(),
      GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Param_4/Numbers").GetComponent<vhs_Number>()
    };
    _button = new UIImageButton[6]
    {
      GameObject.Find("/MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Map").GetComponent<UIImageButton>(),
      GameObject.Find("/MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Character").GetComponent<UIImageButton>(),
      GameObject.Find("/MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Battle").GetComponent<UIImageButton>(),
      GameObject.Find("/MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Job").GetComponent<UIImageButton>(),
      GameObject.Find("/MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Shop").GetComponent<UIImageButton>(),
      GameObject.Find("/MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_SubMenu").GetComponent<UIImageButton>()
    };
    _facetexture = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Face/Texture").GetComponent<UITexture>();
    // The badges are instantiated under the menu panel and given its layer so they draw with the
    // buttons; each sits at a fixed offset from its button with z -5.
    var gameObject1 = GameObject.Find("/MainStatus/Camera/AnchorB/Panel_Menu/");
    var gameObject2 = NGUITools.AddChild(gameObject1, _badgePrefab);
    NGUITools.SetLayer(gameObject2, gameObject1.layer);
    // _button[4] is the SHOP button; the gacha badge is anchored to it.
    var localPosition = _button[4].transform.localPosition;
    gameObject2.transform.localPosition = new Vector3(localPosition.x + 31f, localPosition.y + 66f, -5f);
    _badgeGacha = gameObject2.GetComponent<vhs_NumberBadge>();
    _badgeGacha.initialization();
    _badgeGacha.SetActivity(false);
    var gameObject3 = NGUITools.AddChild(gameObject1, _badgePrefab);
    NGUITools.SetLayer(gameObject3, gameObject1.layer);
    // _button[5] is the SUBMENU button; the present badge is anchored to it.
    localPosition = _button[5].transform.localPosition;
    gameObject3.transform.localPosition = new Vector3(localPosition.x + 31f, localPosition.y + 66f, -5f);
    _badgePresent = gameObject3.GetComponent<vhs_NumberBadge>();
    _badgePresent.initialization();
    _badgePresent.SetActivity(false);
    _iconL = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Main/Icon_L");
    _iconR = GameObject.Find("/MainStatus/Camera/Anchor/MainStatus/Panel_Main/Icon_R");
    _spIconL = _iconL.GetComponent<UISprite>();
    _spIconR = _iconR.GetComponent<UISprite>();
    _lastIconL = string.Empty;
    _lastIconR = string.Empty;
    // Home position of the place panel; OnSetBoard and RemoveBoard slide it 420 units left of this
    // point and back.
    _boardpos = _partsPlace.transform.localPosition;
    _lastStress = -1;
    _lastface = string.Empty;
    _viewparamstatus = 0;
    _paramValue = new int[5];
    // The plain stress bar is the moving gauge until UpdateStress swaps in the white one.
    _useGauge = _barStress;
    _barStressWhite.SetActive(false);
    _stressBgWhite.SetActive(false);
    _iconEquip.SetActive(false);
    _isViewBadge = true;
    // The listener is optional and is told FINISH_LOAD only after all references and badges exist.
    if (_listener == null)
      return;
    _listener("FINISH_LOAD");
  }

  /// <summary>
  /// Setting _nextTime to 0 makes the direct Update call pass its time check, so the display
  /// refreshes now; Update then reschedules itself, which also restarts auto-update if it had been
  /// stopped.
  /// </summary>
  public void SetViewMainStatus()
  {
    _nextTime = 0.0f;
    Update();
    SetDate(vhs_DataPool.root.GetDay());
  }

  /// <summary>
  /// Integer percentage, truncated: 29 of 40 gives 72. maxvalue must be nonzero, since integer
  /// division by zero throws.
  /// </summary>
  private int GetPercent(int value, int maxvalue) => value * 100 / maxvalue;

  /// <summary>
  /// Fraction as a float for slider values, for example 3 of 4 gives 0.75.
  /// </summary>
  private float GetRate(int value, int maxvalue) => value / (float) maxvalue;

  /// <summary>
  /// Clamps value into 0..maxvalue and sets the slider directly with no animation, for example 7 of
  /// 10 gives 0.7.
  /// </summary>
  public void SetAp(int value, int maxvalue)
  {
    _nowAp = value;
    _maxAp = maxvalue;
    if (_nowAp > _maxAp)
      _nowAp = _maxAp;
    if (_nowAp < 0)
      _nowAp = 0;
    var val = _nowAp / (float) _maxAp;
    _barAp.GetComponent<UISlider>().sliderValue = val;
    _nowAPLabel.UpdateNumber(_nowAp.ToString(), vhs_Number.NumberColor.BASECOLOR);
    _maxAPLabel.UpdateNumber(_maxAp.ToString(), vhs_Number.NumberColor.BASECOLOR);
  }

  /// <summary>
  /// Applies a delta to the stored AP, clamps it like SetAp, and hands the new fraction to a
  /// vhs_Gauge component on the bar instead of setting the slider itself.
  /// </summary>
  public void UpdateAp(int value)
  {
    _nowAp += value;
    if (_nowAp > _maxAp)
      _nowAp = _maxAp;
    if (_nowAp < 0)
      _nowAp = 0;
    var val = _nowAp / (float) _maxAp;
    _nowAPLabel.UpdateNumber(_nowAp.ToString(), vhs_Number.NumberColor.BASECOLOR);
    _maxAPLabel.UpdateNumber(_maxAp.ToString(), vhs_Number.NumberColor.BASECOLOR);
    var compoment = _barAp.AddComponent<vhs_Gauge>();
    compoment.SetGauge(val);
  }

  /// <summary>
  /// Draws stress on whichever bar _useGauge points to; the animations in UpdateStress change that
  /// reference so this method can move either bar.
  /// </summary>
  public void SetStress(int value, int maxvalue)
  {
    // Skips the redraw when the value has not changed; the first call always passes because
    // _lastStress starts at -1.
    if (_lastStress == value)
      return;
    _nowStress = value;
    _maxStress = maxvalue;
    if (_nowStress > _maxStress)
      _nowStress = _maxStress;
    if (_nowStress < 0)
      _nowStress = 0;
    var percent1 = GetPercent(_nowStress, _maxStress);
    _useGauge.GetComponent<UISlider>().sliderValue = percent1 / 100f;
    // The bar colour is set directly only on the first call; later colour changes are made by the
    // tweens in OnPlusStress and OnMinusStress.
    if (_lastStress == -1)
    {
      var color32 = GetStressColor(_nowStress);
      _barStressColor.GetComponent<UISprite>().color = color32;
    }
    // Maps the raw stress value, not its percentage, from 30..100 onto 0..100: 65 gives (int)(3500
    // / 70f) = 50, values below 30 clamp to 0, and 100 or more shows the max sprite instead of a
    // number.
    var percent2 = (int) (100 * (_nowStress - 30) / 70f);
    if (percent2 < 0)
      percent2 = 0;
    if (percent2 > 100)
      percent2 = 100;
    // The label colour uses the unclamped value passed in, while the bar and text above use the
    // clamped _nowStress.
    var colorMask = GetStressColor(value);
    _stressP.GetComponent<UISprite>().color = colorMask;
    _stressM.GetComponent<UISprite>().color = colorMask;
    _stressT.GetComponent<UISprite>().color = colorMask;
    if (percent2 >= 100)
    {
      _stressP.SetActive(false);
      _stressN.SetActive(false);
      _stressM.SetActive(true);
    }
    else
    {
      _stressP.SetActive(true);
      _stressN.SetActive(true);
      _stressM.SetActive(false);
      _nowStressLabel.CreateNumber(percent2.ToString(), colorMask);
    }
    _lastStress = _nowStress;
  }

  /// <summary>
  /// Animates a change of stress; the counter always starts from the current _nowStress, and
  /// _nowStress only changes as the callbacks reach SetStress.
  /// </summary>
  public void UpdateStress(int value)
  {
    if (value == 0)
      return;
    var newStress = _nowStress + value;
    if (newStress > _maxStress)
      newStress = _maxStress;
    if (newStress < 0)
      newStress = 0;
    // Increase: both bars start at the old level, and the white bar becomes _useGauge so it grows
    // ahead of the coloured bar. The gauge first scales up to 1.2 over 0.1 s, and only then does
    // the counter run for 0.5 s into OnPlusStress.
    if (value > 0)
    {
      _barStress.GetComponent<UISlider>().sliderValue = GetRate(_nowStress, _maxStress);
      _barStressWhite.GetComponent<UISlider>().sliderValue = GetRate(_nowStress, _maxStress);
      _useGauge = _barStressWhite;
      _barStressWhite.SetActive(true);
      TweenColor.Begin(_barStressWhiteColor, 0.0f, new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue));
      var tweenScale = TweenScale.Begin(_stressGauge, 0.1f, new Vector3(1.2f, 1.2f, 1f));
      tweenScale.method = UITweener.Method.EaseIn;
      // newStress is captured by the closure, so the counter's target is the clamped value
      // computed above.
      tweenScale.onFinished = t =>
      {
        var component = _partsMainStatus.AddComponent<vhs_Counter>();
        component.SetCounter(_nowStress, newStress, 0.5f, OnPlusStress);
      };
    }
    else
    {
      _stressBgWhite.SetActive(true);
      _barStress.GetComponent<UISlider>().sliderValue = GetRate(_nowStress, _maxStress);
      _barStressWhite.GetComponent<UISlider>().sliderValue = GetRate(_nowStress, _maxStress);
      _useGauge = _barStress;
      _barStressWhite.SetActive(true);
      TweenColor.Begin(_barStressWhiteColor, 0.0f, new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue));
      var component = _partsMainStatus.AddComponent<vhs_Counter>();
      component.SetCounter(_nowStress, newStress, 0.5f, OnMinusStress);
    }
  }

  /// <summary>
  /// Counter callback for rising stress. SetStress leaves _nowStress equal to the value unless it
  /// clamped it, so the following tweens start on every such callback. Both foregrounds fade to the
  /// new stress colour over 0.3 s; after that the plain bar takes the final rate, the white bar
  /// hides, the gauge scales back to 1 and the plain bar moves again.
  /// </summary>
  public void OnPlusStress(double value)
  {
    SetStress((int) value, _maxStress);
    if (value != (double) _nowStress)
      return;
    var stressColor = GetStressColor(_nowStress);
    var tweenColor = TweenColor.Begin(_barStressColor, 0.3f, stressColor);
    tweenColor = TweenColor.Begin(_barStressWhiteColor, 0.3f, stressColor);
    tweenColor.onFinished = t =>
    {
      _barStress.GetComponent<UISlider>().sliderValue = GetRate(_nowStress, _maxStress);
      _barStressWhite.SetActive(false);
      TweenScale.Begin(_stressGauge, 0.3f, new Vector3(1f, 1f, 1f));
      _useGauge = _barStress;
    };
  }

  /// <summary>
  /// Counter callback for falling stress. The white foreground fades to black over 3 s while the
  /// plain bar fades to the new stress colour. When the fade ends the white layers hide and the
  /// plain bar stays the gauge.
  /// </summary>
  public void OnMinusStress(double value)
  {
    SetStress((int) value, _maxStress);
    if (value != (double) _nowStress)
      return;
    var stressColor = GetStressColor(_nowStress);
    var tweenColor = TweenColor.Begin(_barStressWhiteColor, 3f, new Color32(0, 0, 0, byte.MaxValue));
    tweenColor = TweenColor.Begin(_barStressColor, 3f, stressColor);
    tweenColor.onFinished = t =>
    {
      _stressBgWhite.SetActive(false);
      _barStressWhite.SetActive(false);
      _useGauge = _barStress;
    };
  }

  /// <summary>
  /// Three bands of the stress percentage: 80 and above gives (255,63,63), above 30 gives
  /// (255,183,44), and 30 or below gives (96,255,177). It divides by _maxStress, so SetStress must
  /// have stored a nonzero maximum first.
  /// </summary>
  public Color32 GetStressColor(int value)
  {
    var percent = GetPercent(value, _maxStress);
    if (percent >= 80)
      return new Color32(byte.MaxValue, 63, 63, byte.MaxValue);
    return percent > 30 ? new Color32(byte.MaxValue, 183, 44, byte.MaxValue) : new Color32(96, byte.MaxValue, 177, byte.MaxValue);
  }

  public void SetMoney(int value)
  {
    _money = value;
    // Formats the value with vhs_TextFunction.AddComma; there is no clamping, so negatives or
    // large values are shown as given.
    _moneyLabel.UpdateNumber(vhs_TextFunction.AddComma(_money), vhs_Number.NumberColor.BASECOLOR);
  }

  public int GetMoney() => _money;

  /// <summary>
  /// Counts the label from the current amount to amount+value over 0.5 s; _money itself changes
  /// only as OnUpdateMoney passes the counter values to SetMoney.
  /// </summary>
  public void UpdateMoney(int value)
  {
    var num = _money + value;
    var component = _partsMainStatus.AddComponent<vhs_Counter>();
    component.SetCounter(_money, num, 0.5f, OnUpdateMoney);
  }

  public void OnUpdateMoney(double value) => SetMoney((int) value);

  public void SetDate(int value) => _dateLabel.UpdateNumber(value.ToString(), vhs_Number.NumberColor.BASECOLOR);

  /// <summary>
  /// An empty name only forgets the current board, so the next non-empty name slides in even if it
  /// is the same. Any other name slides in only when it differs from the board already shown.
  /// </summary>
  public void SetBoard(string imagename)
  {
    if (imagename == string.Empty)
    {
      _lastboard = string.Empty;
    }
    else
    {
      _nextboard = imagename;
      if (!(_lastboard != _nextboard))
        return;
      OnSetBoard();
    }
  }

  /// <summary>
  /// Loads the texture through the downloader's texture loader delegate and sizes it pixel-perfect.
  /// It then snaps the panel 420 units left with a zero-length tween and eases it back home over
  /// 0.15 s, which makes it slide in.
  /// </summary>
  public void OnSetBoard()
  {
    _boardTexture.mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(_nextboard, string.Empty);
    _boardTexture.MakePixelPerfect();
    TweenPosition.Begin(_partsPlace, 0f, new Vector3(_boardpos.x - 420f, _boardpos.y, _boardpos.z));
    TweenPosition.Begin(_partsPlace, 0.15f, new Vector3(_boardpos.x, _boardpos.y, _boardpos.z)).method = UITweener.Method.EaseOut;
    _lastboard = _nextboard;
  }

  /// <summary>
  /// Slides the panel out over 0.3 s and clears _lastboard, so SetBoard will slide the same image
  /// back in later.
  /// </summary>
  public void RemoveBoard()
  {
    _lastboard = string.Empty;
    TweenPosition.Begin(_partsPlace, 0.3f, new Vector3(_boardpos.x - 420f, _boardpos.y, _boardpos.z)).method = UITweener.Method.EaseIn;
  }

  public void SetTicket(int value)
  {
    _ticket = value;
    _ticketLabel.UpdateNumber(_ticket.ToString(), vhs_Number.NumberColor.BASECOLOR);
  }

  /// <summary>
  /// Same counter pattern as UpdateMoney: the label counts for 0.5 s, and _ticket is updated
  /// through OnUpdateTicket.
  /// </summary>
  public void UpdateTicket(int value)
  {
    var num = _ticket + value;
    var component = _partsMainStatus.AddComponent<vhs_Counter>();
    component.SetCounter(_ticket, num, 0.5f, OnUpdateTicket);
  }

  public void OnUpdateTicket(double value) => SetTicket((int) value);

  /// <summary>
  /// Hides the building panel by making it fully transparent; SetBuildingLevel makes it visible
  /// again.
  /// </summary>
  public void InitializeBuilding() => _partsBuilding.GetComponent<UIPanel>().alpha = 0f;

  /// <summary>
  /// When the two exp bounds are equal the level counts as maxed, so the MAX sprite replaces the
  /// number; otherwise the level value is shown.
  /// </summary>
  public void SetBuildingLevel(int value, int exps, int expt)
  {
    _partsBuilding.GetComponent<UIPanel>().alpha = 1f;
    if (exps == expt)
    {
      _buildingLevelMax.SetActive(true);
      _buildingLevelLabel.SetActive(false);
    }
    else
    {
      _buildingLevelLabel.SetActive(true);
      _buildingLevelMax.SetActive(false);
      _buildingLevelLabel.GetComponent<vhs_Number>().UpdateNumber(value.ToString(), vhs_Number.NumberColor.BASECOLOR);
    }
  }

  /// <summary>
  /// 0 hides the bonus board, 1 shows the acquisition title, and any other value shows the drops
  /// title.
  /// </summary>
  public void SetBuildingBonus(int type)
  {
    if (type != 0)
    {
      _buildingBonus.SetActive(true);
      _buildingBonusTitle.GetComponent<UISprite>().spriteName = type == 1 ? "font_map_acquisition" : "font_map_drops";
    }
    else
      _buildingBonus.SetActive(false);
  }

  /// <summary>
  /// Bar fill is the position of value inside the min..max span, for example 150 within 100..200
  /// gives 0.5; an empty span shows a full bar.
  /// </summary>
  public void SetBuildingExp(float value, float minvalue, float maxvalue)
  {
    _nowExp = value;
    _minExp = minvalue;
    _maxExp = maxvalue;
    if (_minExp == _maxExp)
      _barBuildingLevel.GetComponent<UISlider>().sliderValue = 1f;
    else
      _barBuildingLevel.GetComponent<UISlider>().sliderValue = (_nowExp - _minExp) / (_maxExp - _minExp);
  }

  /// <summary>
  /// Clamps the target to 0.._maxExp, shows the current fill, then runs a 0.5 s counter whose
  /// callbacks go through SetBuildingExp with the stored bounds.
  /// </summary>
  public void UpdateBuildingExp(float value)
  {
    if (value == 0.0)
      return;
    var num = _nowExp + value;
    if (num > _maxExp)
      num = _maxExp;
    if (num < 0.0)
      num = 0.0f;
    _barBuildingLevel.GetComponent<UISlider>().sliderValue = (_nowExp - _minExp) / (_maxExp - _minExp);
    var component = _partsMainStatus.AddComponent<vhs_Counter>();
    component.SetCounter(_nowExp, num, 0.5f, OnUpdateBuildingExp);
  }

  public void OnUpdateBuildingExp(double value)
  {
    SetBuildingExp((float) value, _minExp, _maxExp);
  }

  /// <summary>
  /// Reads the building from vhs_DataArbeit and vhs_DataPool instead of taking parameters; a
  /// building id of 0 or no matching data leaves the panel unchanged.
  /// </summary>
  public void UpdateBuildingLevel()
  {
    if (vhs_DataArbeit.root.buildingid == 0)
      return;
    var buildingDataFromId = vhs_DataPool.root.GetBuildingDataFromID(vhs_DataArbeit.root.buildingid);
    if (buildingDataFromId == null)
      return;
    // Same title choice as SetBuildingBonus, except that the bonus is shown whenever an entry
    // exists, and _type 1 picks acquisition.
    var bonusBuilding = vhs_DataArbeit.root.GetBonusBuilding(buildingDataFromId._data.ID);
    if (bonusBuilding != null)
    {
      _buildingBonus.SetActive(true);
      _buildingBonusTitle.GetComponent<UISprite>().spriteName = bonusBuilding._type == 1 ? "font_map_acquisition" : "font_map_drops";
    }
    else
      _buildingBonus.SetActive(false);
    if (buildingDataFromId._expS == buildingDataFromId._expT)
    {
      _buildingLevelMax.SetActive(true);
      _buildingLevelLabel.SetActive(false);
      _barBuildingLevel.GetComponent<UISlider>().sliderValue = 1f;
    }
    else
    {
      _buildingLevelLabel.SetActive(true);
      _buildingLevelMax.SetActive(false);
      _buildingLevelLabel.GetComponent<vhs_Number>().UpdateNumber(buildingDataFromId._level.ToString(), vhs_Number.NumberColor.BASECOLOR);
      // Casts to float so the fill is fractional: exp 150 between _expS 100 and _expT 200 gives
      // 0.5.
      _barBuildingLevel.GetComponent<UISlider>().sliderValue = (float) (buildingDataFromId._exp - buildingDataFromId._expS) / (float) (buildingDataFromId._expT - buildingDataFromId._expS);
    }
  }

  public void StopAutoUpdate() => _nextTime = -1f;

  /// <summary>
  /// Schedules the first refresh wait seconds from now; with a wait of 0 or less it also refreshes
  /// at once.
  /// </summary>
  public void StartAutoUpdate(float wait = 1f)
  {
    _nextTime = Time.time + wait;
    if (wait > 0.0)
      return;
    Update();
  }

  /// <summary>
  /// Unity calls this every frame, but the work runs only when _nextTime is not -1 and has been
  /// reached; the last line reschedules it one second later.
  /// </summary>
  private void Update()
  {
    if (_nextTime == -1.0 || _nextTime > (double) Time.time)
      return;
    var apNow = vhs_DataPool.root.GetApNow();
    var apMax = vhs_DataPool.root.GetApMax();
    SetAp(apNow, apMax);
    var musumeStressNow = vhs_DataPool.root.GetMusumeStressNow();
    var musumeStressMax = vhs_DataPool.root.GetMusumeStressMax();
    SetStress(musumeStressNow, musumeStressMax);
    SetMoney(vhs_DataPool.root.GetMoney());
    SetDate(vhs_DataPool.root.GetDay());
    UpdateParamView();
    // Concatenating with string.Empty turns a null name into an empty label.
    _nameLabel.text = string.Empty + vhs_DataPool.root.GetMusumeName();
    // The item count for ID 1 is what the ticket display shows.
    SetTicket(vhs_DataPool.root.GetItemNumFromID(1));
    UpdateGachaBadge();
    UpdatePresentBadge();
    UpdateFace();
    // 50 is neutral: above gives the good icon, below the evil icon, and exactly 50 hides the left
    // icon. The last icon name is cached so the sprite is touched only on change.
    var light = vhs_DataPool.root.GetMusumeLight();
    var str1 = "none";
    if (light > 50)
      str1 = "icon_good";
    if (light < 50)
      str1 = "icon_evil";
    if (str1 != _lastIconL)
    {
      if (str1 == "none")
        _iconL.SetActive(false);
      else
      {
        _iconL.SetActive(true);
        _spIconL.spriteName = str1;
      }
      _lastIconL = str1;
    }
    // Same scheme for the right icon: below 50 ladylike, above 50 tomboy, exactly 50 hidden.
    var otenba = vhs_DataPool.root.GetMusumeOtenba();
    var str2 = "none";
    if (otenba < 50)
      str2 = "icon_ladylike";
    if (otenba > 50)
      str2 = "icon_tomboy";
    if (str2 != _lastIconR)
    {
      if (str2 == "none")
        _iconR.SetActive(false);
      else
      {
        _iconR.SetActive(true);
        _spIconR.spriteName = str2;
      }
      _lastIconR = str2;
    }
    _nextTime = Time.time + 1f;
  }

  /// <summary>
  /// Caps at 999 with no lower bound; pid must be 0–4 to fit _paramValue.
  /// </summary>
  public void SetParamValue(int pid, int value)
  {
    if (value > 999)
      value = 999;
    _paramValue[pid] = value;
  }

  /// <summary>
  /// PARAM_MONEY (5) and PARAM_STRESS (6) are routed to their animated updates; other pids add to
  /// the cached value and cap it, for example 995 + 10 gives 999.
  /// </summary>
  public void UpdateParamValue(int pid, int value)
  {
    Debug.Log(string.Concat("UpdateParamValue:", pid, " value:", value));
    switch (pid)
    {
      case 5:
        UpdateMoney(value);
        break;
      case 6:
        UpdateStress(value);
        break;
      default:
        if ((_paramValue[pid] += value) <= 999)
          break;
        _paramValue[pid] = 999;
        break;
    }
  }

  /// <summary>
  /// Base parameters come from vhs_DataPool, not from _paramValue. Both parameter arrays must hold
  /// at least five entries, one for each label.
  /// </summary>
  public void UpdateParamView()
  {
    var musumeBaseParams = vhs_DataPool.root.GetMusumeBaseParams();
    if (_viewparamstatus == 0)
    {
      for (var index = 0; index < _pLabel.Length; ++index)
        _pLabel[index].UpdateNumber(musumeBaseParams[index].ToString(), vhs_Number.NumberColor.WHITE);
      _iconEquip.SetActive(false);
    }
    else
    {
      // Equipment mode shows the full values and colours blue any value above its base; the equip
      // icon is switched on only when at least one is raised.
      var musumeParams = vhs_DataPool.root.GetMusumeParams();
      var flag = false;
      for (var index = 0; index < _pLabel.Length; ++index)
      {
        var color = vhs_Number.NumberColor.WHITE;
        if (musumeParams[index] > musumeBaseParams[index])
        {
          color = vhs_Number.NumberColor.BLUE;
          flag = true;
        }
        _pLabel[index].UpdateNumber(musumeParams[index].ToString(), color);
      }
      if (!flag)
        return;
      _iconEquip.SetActive(true);
    }
  }

  /// <summary>
  /// A change of mode sets _nextTime to 0 so the next frame refreshes the view; this also restarts
  /// a stopped auto-update.
  /// </summary>
  public void UpdateViewParamStatus(int status)
  {
    if (_viewparamstatus != status)
      _nextTime = 0.0f;
    _viewparamstatus = status;
  }

  private void UpdateParamColor()
  {
  }

  /// <summary>
  /// World position of a parameter's panel, indexed by PARAM_ID 0–6.
  /// </summary>
  public Vector3 GetParamPosition(int paramid) => _pObject[paramid].transform.position;

  /// <summary>
  /// World position of the number widget for the same PARAM_ID; index 6 is the stress bar itself.
  /// </summary>
  public Vector3 GetParamValuePosition(int paramid) => _pPosLabel[paramid].transform.position;

  /// <summary>
  /// Ticks the requested button's checkbox only in tutorial phases 23, 26, 27 and 9999; in any
  /// other phase the call does nothing.
  /// </summary>
  public void SetMainMenuSelected(MENU menu)
  {
    switch (vhs_Controller.root.tutorialController.GetPhase())
    {
      case 23:
      case 26:
      case 27:
      case 9999:
        _button[(int) menu].gameObject.GetComponent<UICheckbox>().isChecked = true;
        break;
    }
  }

  /// <summary>
  /// The tutorial phase can override the requested menu: 26, 27 and 9999 keep it, 21 forces SHOP,
  /// 22 forces CHARACTER and every other phase forces MAP. Only that button stays enabled.
  /// </summary>
  public void SetMainMenuDisabled(MENU menu)
  {
    switch (vhs_Controller.root.tutorialController.GetPhase())
    {
      case 26:
      case 27:
      case 9999:
        break;
      case 21:
        menu = MENU.SHOP;
        break;
      case 22:
        menu = MENU.CHARACTER;
        break;
      default:
        menu = MENU.MAP;
        break;
    }
    Debug.Log(string.Concat("Menu:",  menu));
    _buttonEnabled = false;
    for (var index = 0; index < _button.Length; ++index)
    {
      if (index == (int) menu)
        _button[index].isEnabled = true;
      else
        _button[index].isEnabled = false;
    }
    // The gacha badge is refreshed, and so hidden, unless the enabled menu is SHOP, and the
    // present badge unless it is SUBMENU. _isViewBadge ends false in every case, so later Update
    // ticks hide both badges until ReleaseMainMenuDisabled sets it back.
    if (menu != MENU.SHOP)
    {
      _isViewBadge = false;
      UpdateGachaBadge();
    }
    if (menu == MENU.SUBMENU)
      return;
    _isViewBadge = false;
    UpdatePresentBadge();
  }

  /// <summary>
  /// Re-enables every button and restores badges only in phases 26, 27 and 9999; in other phases
  /// the menu stays restricted.
  /// </summary>
  public void ReleaseMainMenuDisabled()
  {
    switch (vhs_Controller.root.tutorialController.GetPhase())
    {
      case 26:
      case 27:
      case 9999:
        _buttonEnabled = true;
        for (var index = 0; index < _button.Length; ++index)
          _button[index].isEnabled = true;
        _isViewBadge = true;
        UpdateGachaBadge();
        UpdatePresentBadge();
        break;
    }
  }

  public bool GetMainMenuEnabled() => _buttonEnabled;

  /// <summary>
  /// A badge shows only when the count is nonzero and _isViewBadge is set; it shows the count from
  /// vhs_DataPool.
  /// </summary>
  private void UpdateGachaBadge()
  {
    var gachaCount = vhs_DataPool.root.GetGachaCount();
    if (gachaCount == 0 || !_isViewBadge)
    {
      _badgeGacha.SetActivity(false);
    }
    else
    {
      if (!_isViewBadge)
        return;
      _badgeGacha.SetActivity(true);
      _badgeGacha.UpdateBadge(gachaCount);
    }
  }

  private void UpdatePresentBadge()
  {
    var presentCount = vhs_DataPool.root.GetPresentCount();
    if (presentCount == 0 || !_isViewBadge)
    {
      _badgePresent.SetActivity(false);
    }
    else
    {
      if (!_isViewBadge)
        return;
      _badgePresent.SetActivity(true);
      _badgePresent.UpdateBadge(presentCount);
    }
  }

  /// <summary>
  /// The texture is reloaded only when the face image name changes; _lastface starts empty, so the
  /// first non-empty name always loads.
  /// </summary>
  public void UpdateFace()
  {
    var musumeFaceImage = vhs_DataPool.root.GetMusumeFaceImage();
    if (!(musumeFaceImage != _lastface))
      return;
    _facetexture.mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(musumeFaceImage, string.Empty);
    _lastface = musumeFaceImage;
  }

  public void SetSortButton(string textlabel = "") => _sortLabel.text = textlabel;

  /// <summary>
  /// Copies the current cached parameters into a new array, so arrays returned earlier by
  /// GetTempValue are not changed by later calls.
  /// </summary>
  public void SetTempValue()
  {
    _tempValue = new int[5];
    for (var index = 0; index < _pLabel.Length; ++index)
      _tempValue[index] = _paramValue[index];
  }

  /// <summary>
  /// Returns null until SetTempValue has run once.
  /// </summary>
  public int[] GetTempValue() => _tempValue;
}
