/*
 * Lets the player type or paste a redeem code and submit it for exchange. Initialize and resuming
 * from pause ask the clipboard helper, which answers by message to SetPasteButton. OnPaste gets
 * the clipboard text back through SetLabel. OnOK sends a recognised special key as a generated
 * code plus the typed text, and sends any other code only if it is 13 characters and parses.
 * Closing finishes a running player task and requests CD-key mail.
 */
using UnityEngine;

public class MenuInputCode : FlexibleMenu<MenuInputCode>
{
    public UILabel inputLabel ;
    public GameObjectGroup paste;    
    private BasicAlgorithm.CodeGenerator cdkeyGen;
    private static string rc4Key = string.Empty;
    public static void SetKey(string key)
    {
        rc4Key = key;
    }
    public override void Initialize()
    {       
        CheckClipboard();
        if (!string.IsNullOrEmpty(UserCodeExtractor.Code))
        {
            inputLabel.text = UserCodeExtractor.Code;
        }
        rc4Key = "12345678";
    }
    public void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            CheckClipboard();
        }
    }
    public void CheckClipboard()
    {
        // Resets the paste group to -1, the same state used for an unparseable reply, until
        // SetPasteButton is called back.
        paste.SetCurrent(-1);
        ssUtil.ClipboardHasText(this.gameObject, "SetPasteButton");
    }
    public void SetPasteButton(string has)
    {
        bool hasText = false;
        if (bool.TryParse(has, out hasText))
        {            
            // Index 0 is chosen when the reply parses as true, 1 when it parses as false.
            paste.SetCurrent(hasText? 0: 1);
        }
        else
        {
            paste.SetCurrent(-1);  
        }           
    }
    public void OnPaste()
    {
        ssUtil.ReadFromClipboard(this.gameObject, "SetLabel");

    }
    public void SetLabel(string content)
    {
        if (!string.IsNullOrEmpty(content))
        {
            inputLabel.text = content;
        }
    }
    public void OnOK()
    {   
        // The generator is built once, with whatever rc4Key holds at that moment, so later SetKey
        // or Initialize calls do not change an existing generator.
        if (null == cdkeyGen)
        {
            cdkeyGen = new BasicAlgorithm.CodeGenerator(rc4Key);
        }
        string code = inputLabel.text;
        uint batchId = System.UInt32.MaxValue;
        BasicAlgorithm.CodeGenerator.CodeInfo info = null;
        if (ssExchangeCodeData.GetSpecialKeyBatchNum(code, ref batchId))
        {
            // Special keys skip length checks: a code is generated from the batch number, and the
            // typed text is sent with it.
            info = new BasicAlgorithm.CodeGenerator.CodeInfo((byte)Code.CODETYPE.SPECIAL_KEY, (ushort)batchId, 0);
            ssExchangeCodeData.RequestExchangeCode(cdkeyGen.Generate(info), code);
        }
        else
        {
            ParseResult result = ParseCode(code, ref info);
            if (ParseResult.Pass != result)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("CodeInvalid"));
            }
            else
            {                
                ssExchangeCodeData.RequestExchangeCode(code);
            }
        }
    }
    public enum ParseResult
    {
        Pass = 0,
        TooShort,
        TooLong,
        Invalid,
    }
    public ParseResult ParseCode(string code, ref BasicAlgorithm.CodeGenerator.CodeInfo info) 
    {
        if (null == cdkeyGen)
        {
            cdkeyGen = new BasicAlgorithm.CodeGenerator(rc4Key);
        }
        // Lower-casing first makes the check case-insensitive; only exactly 13 characters reach
        // Parse.
        code = code.ToLower();
        if (code.Length < 13) return ParseResult.TooShort;
        if (code.Length > 13) return ParseResult.TooLong;
        info = cdkeyGen.Parse(code);
        if (null == info) return ParseResult.Invalid;
        return ParseResult.Pass;
    }

    public override void BeforeClose()
    {
        if (ssPlayerInfo.Instance != null && ssPlayerInfo.Instance.IsTaskRunning)
        {
            ssPlayerInfo.Instance.FinishCurrentTask();
        }       
        ssMailData.RequestGetMail(Protocol.ENMMAILTYPE.MT_CDKEY);
    }
    
}
