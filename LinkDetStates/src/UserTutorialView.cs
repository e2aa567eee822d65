/*
 * Drives one tutorial overlay. Instance finds an existing clone by name or instantiates the prefab
 * from Resources. initUITutorial must run first: it stores the root, target, type, trigger and
 * callback, moves the view under the root, and measures the target. setBlackCurtain then dims
 * everything outside the target, setClickHand places a pointer and setTipFrame shows a talk frame.
 * In TIPS mode, the curtain and dialog are set to dismiss and run the callback; in BUTTON mode,
 * only the trigger over the target is routed to the trigger function.
 */
using UnityEngine;

public class UserTutorialView : MonoBehaviour {
  public GameObject triggerMask;
  public GameObject blackCurtain;
  public GameObject buttonTrigger;
  public GameObject helpHand;
  public GameObject Tips;
  public GameObject AlinaTalkLeft;
  public GameObject AlinaTalkRight;

  public enum TutoType {
    BUTTON = 0,
    TIPS = 1,
  }

  public enum UITutor {
    NONE  = 0,
    STARTGAME = 1,
    MODIFY = 2,
    RACER = 3,
    GARAGE = 4,
    FRIEND = 5
  }

  /// <summary>setTipFrame's type: NONE (0) puts the talk on the left, UP on the right.</summary>
  public enum TipArrow {
    NONE = 0,
    UP = 1,
  }
  /// <summary>
  /// Static, so it is shared by every caller; it is set to NONE when initUITutorial cannot find its
  /// objects.
  /// </summary>
  public static UITutor currentUITutor = UITutor.NONE;
  private string _rootObj;
  private string _target;
  private TutoType _type;
  
  private GameObject _trigerTarget;
  private string _trigerFunc;
  
  private static UserTutorialView _instance;
  
  public delegate void TutoCallback();
  private TutoCallback _callback;
  
  //bound of target obj
  private Bounds _bound;
  
  // Singleton
  public static UserTutorialView Instance 
  {
    get {
      if(_instance == null) {
        var obj =  GameObject.Find("UserTutorialView(Clone)");
        if(obj == null) {
          GameObject prefab = Resources.Load("UI/Normal/UserTutorialView") as GameObject;
          obj = Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        }
        _instance = obj.GetComponent<UserTutorialView>();
      }
      return _instance;
    }
  }

  /// <summary>
  /// A non-null rootObj overwrites all stored settings and reparents the view. A target alone
  /// reuses the stored root. Returns null when the root or target is not found.
  /// </summary>
  public static UserTutorialView initUITutorial(string rootObj = null, 
	                                        string target = null, 
	                                        TutoType type = TutoType.TIPS, 
	                                        GameObject trigerTarget = null, 
	                                        string trigerFunc = null, 
	                                        TutoCallback callback = null) {
    var instance = Instance;
    if(rootObj != null) {
      instance._rootObj = rootObj;
      instance._target = target;
      instance._type = type;
      instance._trigerTarget = trigerTarget;
      instance._trigerFunc = trigerFunc;
      instance._callback = callback;
      
      GameObject parent= GameObject.Find(rootObj);
      if(parent == null) {
        currentUITutor = UITutor.NONE;
        Debug.LogWarning("can't find taget or parent obj");
        return null;
      }
      instance.gameObject.transform.parent = parent.transform;
      instance.gameObject.transform.localPosition = new Vector3(0,0,0);
    }
    if(target != null) {
      instance._target = target;
      GameObject obj = GameObject.Find(target);
      GameObject parent= GameObject.Find(instance._rootObj);
      if(obj == null || parent== null) {
        currentUITutor = UITutor.NONE;
        Debug.LogWarning("can't find taget or parent obj");
        return null;
      }
      // Stored target bounds are relative to the root, so they are used later by setClickHand.
      instance._bound = NGUIMath.CalculateRelativeWidgetBounds(parent.transform, obj.transform);
	  }
    // Reparenting can change scale, so it is forced back to 1.
    instance.gameObject.transform.localScale = new Vector3(1, 1, 1);
    instance.blackCurtain.SetActive(false);
    instance.helpHand.SetActive(false);
    instance.Tips.SetActive(false);
    return instance.gameObject.GetComponent<UserTutorialView>();
  }
  
  public void setBlackCurtain(string target = null, float CurtainAlpha = 0.7f) {
    if(target == null) target = _target;
    BlackOutCurtain blackOutCurtain = blackCurtain.GetComponent<BlackOutCurtain>();
    GameObject obj = GameObject.Find(target);
    GameObject parent= GameObject.Find(_rootObj);
    UIRoot parentUIRoot = (UIRoot)parent.GetComponent(typeof(UIRoot));
    
    // Screen aspect times the root's active height: a 1920x1080 screen with activeHeight 640 gives
    // about 1137.8.
    float adjustWidth = (float)(Screen.width) / (float)Screen.height * parentUIRoot.activeHeight;
    blackCurtain.transform.localScale = new Vector3(adjustWidth / 3, parentUIRoot.activeHeight / 3, 1);
    Bounds prtBound = NGUIMath.CalculateRelativeWidgetBounds(parent.transform, obj.transform);
    // Converts root-relative bounds into curtain units: with adjustWidth 1200, a target 200 wide
    // centred at x 100 gives s_x 0.5 and left edge l_x 0; l_y is the top edge.
    float s_x = prtBound.size.x * 3 / adjustWidth;
    float s_y = prtBound.size.y * 3 / parentUIRoot.activeHeight;
    float l_x = prtBound.center.x * 3 / adjustWidth - s_x / 2;
    float l_y = prtBound.center.y * 3 / parentUIRoot.activeHeight + s_y / 2;
	
    blackOutCurtain.window = new Rect(l_x, l_y, s_x, s_y);
	
    ButtonTrigger buttonTrig = buttonTrigger.GetComponent<ButtonTrigger>();
    // Unlike the curtain window, the trigger window keeps the raw root-relative centre and size.
    buttonTrig.window = new Rect(prtBound.center.x, prtBound.center.y, prtBound.size.x, prtBound.size.y);
	
    // A BUTTON step with trigger target and function set enables the trigger and makes curtain
    // clicks do nothing. A TIPS step makes the curtain dismiss and disables the trigger. A BUTTON
    // step without a trigger changes neither setting.
    if(_trigerFunc != null && _trigerTarget != null 
      && _type == TutoType.BUTTON) {
      buttonTrig.Target = _trigerTarget;
      buttonTrig.func = _trigerFunc;
      buttonTrigger.GetComponent<BoxCollider>().enabled = true;
      blackCurtain.GetComponent<UIButtonMessage>().functionName = "noAction";
    }
    if(_type == TutoType.TIPS) {
      blackCurtain.GetComponent<UIButtonMessage>().functionName = "dismissAndContinue";
      buttonTrigger.GetComponent<BoxCollider>().enabled = false;
    }
    blackOutCurtain.alpha = CurtainAlpha;
    blackCurtain.GetComponent<MeshRenderer>().enabled = true;
    blackCurtain.GetComponent<BoxCollider>().enabled = true;
    blackCurtain.SetActive(true);
  }
  
  /// <summary>
  /// The hand sits at the target's centre plus the offsets, at the given depth; with no target, it
  /// uses the bounds stored by initUITutorial.
  /// </summary>
  public void setClickHand(float horizontal = 0, float vertical = 0, float depth = -65, string target = null) {
    Bounds prtBound;
    if(target != null) {
      GameObject obj = GameObject.Find(target);
      GameObject parent= GameObject.Find(_rootObj);
      prtBound = NGUIMath.CalculateRelativeWidgetBounds(parent.transform, obj.transform);
    }
    else
      prtBound = _bound;
    
    helpHand.transform.localPosition = new Vector3(prtBound.center.x + horizontal, prtBound.center.y + vertical, depth);
    helpHand.SetActive(true);
  }
  
  public void setTipFrame(float horizontal = 0, float vertical = 0, string text = "", int type = 0, float depth = -65) {
    // A type of 0 shows the left talk frame, and any other value shows the right one; TipArrow
    // names 0 and 1. Each call adds another TypewriterEffect to the content label.
    if(type == 0) {
      AlinaTalkLeft.SetActiveRecursively(true);
      AlinaTalkRight.SetActive(false);
      AlinaTalkLeft.transform.Find("BlackBG").gameObject.SetActive(false);
      AlinaTalkLeft.GetComponent<MenuTalks>().m_LeftName.text = Localization.instance.Get("Name_Kim");
      AlinaTalkLeft.GetComponent<MenuTalks>().m_LeftContent.text = text;
      AlinaTalkLeft.GetComponent<MenuTalks>().m_LeftContent.gameObject.AddComponent<TypewriterEffect>();
      if(_trigerFunc != null && _trigerTarget != null 
        && _type == TutoType.BUTTON) {
        AlinaTalkLeft.GetComponent<DlgOnMoveNext>().onFinished = noAction;
      }
      if(_type == TutoType.TIPS) {
        AlinaTalkLeft.GetComponent<DlgOnMoveNext>().onFinished = dismissAndContinue;
      }
    }
    else {
      AlinaTalkRight.SetActiveRecursively(true);
      AlinaTalkLeft.SetActive(false);
      AlinaTalkRight.transform.Find("BlackBG").gameObject.SetActive(false);
      AlinaTalkRight.GetComponent<MenuTalks>().m_RightName.text = Localization.instance.Get("Name_Kim");
      AlinaTalkRight.GetComponent<MenuTalks>().m_RightContent.text = text;
      AlinaTalkRight.GetComponent<MenuTalks>().m_RightContent.gameObject.AddComponent<TypewriterEffect>();
      if(_trigerFunc != null && _trigerTarget != null 
        && _type == TutoType.BUTTON) {
        AlinaTalkRight.GetComponent<DlgOnMoveNext>().onFinished = noAction;
      }
      if(_type == TutoType.TIPS) {
        AlinaTalkRight.GetComponent<DlgOnMoveNext>().onFinished = dismissAndContinue;
      }
    }
    Tips.transform.localPosition = new Vector3(horizontal, vertical, depth);
    Tips.transform.localScale = new Vector3(0.7f, 0.7f, 1);
    Tips.SetActive(true);
  }

  
  /// <summary>
  /// Closes the overlay before the callback, so the callback can start the next step.
  /// </summary>
  private void dismissAndContinue() {
    CloseCurtain();
    if(_callback != null) {
      _callback();
    }
  }
  
  private void noAction() {
    ssLogger.Log("please Click Button");
  }
  
  /// <summary>
  /// Disables the curtain's renderer and collider but leaves its object active; setBlackCurtain
  /// turns them back on.
  /// </summary>
  public void CloseCurtain() {
    blackCurtain.GetComponent<MeshRenderer>().enabled = false;
    blackCurtain.GetComponent<BoxCollider>().enabled = false;
    buttonTrigger.GetComponent<BoxCollider>().enabled = false;
	Tips.SetActive(false);
    helpHand.SetActive(false);
  }
  
  private void OpenCurtain() {
    blackCurtain.GetComponent<MeshRenderer>().enabled = true;
    blackCurtain.GetComponent<BoxCollider>().enabled = true;
  }
  
}
