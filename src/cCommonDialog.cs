using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Purchasing;

/// <summary>
/// Builds pop-ups from the "CommonDialog" view. It keeps one OK/Retry dialog and one Yes/No dialog,
/// each with its own callbacks.
/// </summary>
public class cCommonDialog : Singleton<cCommonDialog>
{

    CallBackDelegate CallBack;//On click ok or retry
    CallBackDelegate YesCallBack;//on click yes
    CallBackDelegate NoCallBack;//on click no

    DialogButtonType buttonType;//for ok and retry button type

    bool isConfirmationDialogOpen; // To check if confirmation dialog is open

    GameObject commonDialog;
    GameObject confirmationDialog;

    rCommonDialog refFile;

    //=============================CommonDialog===============================================================================================

    /// <summary>
    /// Show the common dialog with two types of buttons
    /// OK
    /// RETRY
    /// Implement the callback func of your choice for respective button
    /// </summary>
    public void Show(string title, string body, DialogButtonType buttonType, CallBackDelegate callBack = null)
    {
        // A second Show before OK replaces commonDialog and CallBack, so only the newest dialog is
        // tracked.
        commonDialog = cViewStack.Instance.CreateView("CommonDialog", OkButtonFunctionality, ViewScreenType.Dialog, Layer.Top);

        rCommonDialog refFile = commonDialog.GetComponent<rCommonDialog>();//get reference file attached to common dialog prefab

        // Zero offsets make the dialog's rect match its anchors exactly.
        commonDialog.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        commonDialog.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        // Starts at zero scale so the tween below grows it to full size.
        refFile.parent.transform.localScale = Vector3.zero;//make the dialog initially scalled to zero

        refFile.title.text = title;//dialog's title
        refFile.body.text = body;//dialog's body

        this.buttonType = buttonType;

        // The prefab holds both button rows. Only OK/Retry is shown here.
        refFile.retryOkObject.SetActive(true);
        refFile.confirmationObject.SetActive(false);

        // Any other button type leaves the button text as the prefab has it. ShowText instead
        // labels it Retry.
        if (buttonType == DialogButtonType.Ok)
        {
            refFile.buttonText.text = "OK";//Set the ok button text
        }
        else if (buttonType == DialogButtonType.Retry)
        {
            refFile.buttonText.text = "Retry";//Set the retry button text
        }

        this.CallBack = callBack;

        ApplyWarningIcon(refFile.iconImg, refFile.warningIconSprite);//Pass warning icon

        // Over 0.3 seconds, OutBack overshoots slightly past scale one, then settles.
        DOTween.Sequence()
            .Append(
            refFile.parent.transform//use your required UI element of dialog to apply tween
            .DOScale(Vector3.one, 0.3f)//scaling animation in 0.3f seconds
            .SetEase(Ease.OutBack)//apply ease type to animation
        ).Play();
    }

    /// <summary>
    /// Show the common dialog with two types of buttons
    /// OK
    /// RETRY
    /// Implement the callback func of your choice for respective button
    /// </summary>
    public void ShowText(string title, string text, DialogButtonType type, CallBackDelegate callBack = null)
    {
        //if string is null replace it with space
        if (text == null)
            text = " ";

        commonDialog = cViewStack.Instance.CreateView("CommonDialog", OkButtonFunctionality, ViewScreenType.Dialog, Layer.Top);

        commonDialog.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        commonDialog.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        rCommonDialog refFile = commonDialog.GetComponent<rCommonDialog>();//get reference file attached to common dialog prefab

        refFile.parent.transform.localScale = Vector3.zero;//make the dialog initially scalled to zero

        refFile.title.text = title;//dialog's title
        refFile.body.text = text;//dialog's body
        this.buttonType = type;

        this.CallBack = callBack;

        // Here every type except Ok gets the Retry label.
        if (buttonType == DialogButtonType.Ok)
        {
            refFile.buttonText.text = "OK";//Set the ok button text
        }
        else
        {
            refFile.buttonText.text = "Retry";//Set the retry button text
        }

        ApplyWarningIcon(refFile.iconImg, refFile.warningIconSprite);//Pass warning icon
        DOTween.Sequence()
            .Append(
            refFile.parent.transform//use your required UI element of dialog to apply tween
            .DOScale(Vector3.one, 0.3f)//scaling animation in 0.3f seconds
            .SetEase(Ease.OutBack)//apply ease type to animation
        ).Play();
    }

    //=============================Confirmation Dialog=================================================================================================================
    /// <summary>
    /// Shows the confirmation dialog with two types of buttons
    /// YES
    /// NO
    /// </summary>
    public void ShowConfirmationDialog(string title, string body, CallBackDelegate yesCallBack = null, CallBackDelegate noCallBack = null, float bgHeight = 280, float btnHeight = 0f)
    {
        // Set before the view is built, so the Yes/No handlers and CloseConfirmationDialogIfOpened
        // know there is a view to pop.
        isConfirmationDialogOpen = true;

        confirmationDialog = cViewStack.Instance.CreateView("CommonDialog", NoButtonFunctionality, ViewScreenType.Dialog, Layer.Top);

        confirmationDialog.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        confirmationDialog.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        rCommonDialog refFile = confirmationDialog.GetComponent<rCommonDialog>();//get reference file attached to common dialog prefab

        refFile.parent.transform.localScale = Vector3.zero;//make the dialog initially scalled to zero

        // Only the height changes; the prefab width is kept. The default is 280.
        Vector2 bgSize = refFile.dialogBg.sizeDelta;
        refFile.dialogBg.sizeDelta = new Vector2(bgSize.x, bgHeight);

        // btnHeight sets the local y of the Yes/No row, 0 by default. Its x and z are kept.
        Vector3 btnPos = refFile.confirmationObject.transform.localPosition;
        refFile.confirmationObject.transform.localPosition = new Vector3(btnPos.x, btnHeight, btnPos.z);

        refFile.title.text = title;//dialog's title
        refFile.body.text = body;//dialog's body

        refFile.retryOkObject.SetActive(false);
        refFile.confirmationObject.SetActive(true);

        refFile.confirmationObject.SetActive(true);
        refFile.yesButtonText.text = "Yes";
        refFile.noButtonText.text = "No";

        // These replace the callbacks of any confirmation still open. Only the latest pair is ever
        // called.
        this.YesCallBack = yesCallBack;
        this.NoCallBack = noCallBack;

        ApplyWarningIcon(refFile.iconImg, refFile.warningIconSprite);//Pass warning icon

        DOTween.Sequence()
            .Append(
            refFile.parent.transform//use your required UI element of dialog to apply tween
            .DOScale(Vector3.one, 0.3f)//scaling animation in 0.3f seconds
            .SetEase(Ease.OutBack)//apply ease type to animation
        ).Play();
    }

    /// <summary>
    /// Shows the confirmation dialog to Purchase an item from Market
    /// </summary>
    public void ShowMarketConfirmationDialog(string title, string body, CurrencyType currencyType, CallBackDelegate yesCallBack = null, CallBackDelegate noCallBack = null, float bgHeight = 280, float btnHeight = 0f)
    {
        isConfirmationDialogOpen = true;

        confirmationDialog = cViewStack.Instance.CreateView("CommonDialog", NoButtonFunctionality, ViewScreenType.Dialog, Layer.Top);

        confirmationDialog.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        confirmationDialog.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        rCommonDialog refFile = confirmationDialog.GetComponent<rCommonDialog>();//get reference file attached to common dialog prefab

        refFile.parent.transform.localScale = Vector3.zero;//make the dialog initially scalled to zero

        Vector2 bgSize = refFile.dialogBg.sizeDelta;
        refFile.dialogBg.sizeDelta = new Vector2(bgSize.x, bgHeight);

        Vector3 btnPos = refFile.confirmationObject.transform.localPosition;
        refFile.confirmationObject.transform.localPosition = new Vector3(btnPos.x, btnHeight, btnPos.z);

        refFile.title.text = title;//dialog's title
        refFile.body.text = body;//dialog's body

        refFile.retryOkObject.SetActive(false);
        refFile.confirmationObject.SetActive(true);

        refFile.confirmationObject.SetActive(true);
        refFile.yesButtonText.text = "Yes";
        refFile.noButtonText.text = "No";

        this.YesCallBack = yesCallBack;
        this.NoCallBack = noCallBack;

        // Icons are shown at native size times 0.5 for coins and 0.45 for diamonds. Any other
        // currency keeps the prefab's icon, with no warning icon applied.
        switch (currencyType)
        {
            case CurrencyType.Coins:
                refFile.iconImg.sprite = refFile.coinsIconSprite;
                refFile.iconImg.SetNativeSize();
                refFile.iconImg.rectTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                break;

            case CurrencyType.Diamonds:
                refFile.iconImg.sprite = refFile.diamondsIconSprite;
                refFile.iconImg.SetNativeSize();
                refFile.iconImg.rectTransform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                break;
        }

        DOTween.Sequence()
            .Append(
            refFile.parent.transform//use your required UI element of dialog to apply tween
            .DOScale(Vector3.one, 0.3f)//scaling animation in 0.3f seconds
            .SetEase(Ease.OutBack)//apply ease type to animation
        ).Play();
    }

    //========================================================================================================================
    /// <summary>
    /// Removes the dialog from screen
    /// </summary>
    public void OkButtonFunctionality()
    {
        // The view is popped and destroyed before the callback runs, so a dialog that the callback
        // shows stays.
        cViewStack.Instance.PopView(commonDialog);
        CloseCommonDialog();
        if (this.CallBack != null)
            this.CallBack.Invoke();//call the ok or retry button callback
    }

    //========================================================================================================================
    /// <summary>
    /// Removes the dialog from screen
    /// </summary>
    public void YesButtonFunctionality()
    {
        // The dialog is popped and destroyed before the callback runs, so a confirmation that the
        // callback opens stays.
        // Guarded so a second press, or a call after closing, does not pop again.
        if (isConfirmationDialogOpen)
        {
            cViewStack.Instance.PopView(confirmationDialog);
        }
        isConfirmationDialogOpen = false;
        CloseConfirmationDialog();

        if (this.YesCallBack != null)
            this.YesCallBack.Invoke();
    }

    public void NoButtonFunctionality()
    {
        if (isConfirmationDialogOpen)
        {
            cViewStack.Instance.PopView(confirmationDialog);
        }
        isConfirmationDialogOpen = false;
        CloseConfirmationDialog();

        if (this.NoCallBack != null)
            this.NoCallBack.Invoke();
    }

    /// <summary>
    /// scales and enables the warning icon
    /// </summary>
    private void ApplyWarningIcon(Image iconImg, Sprite sprite)
    {
        iconImg.sprite = sprite;//Pass warning icon
        iconImg.SetNativeSize();
        // The warning icon always gets scale one, unlike the 0.5 or 0.45 used for currency icons.
        iconImg.rectTransform.localScale = Vector3.one;
    }

    /// <summary>
    /// Callbacks
    /// </summary>
    public delegate void CallBackDelegate();

    private void CloseCommonDialog()
    {
        UnityEngine.Object.Destroy(commonDialog);
    }

    private void CloseConfirmationDialog()
    {
        // Cleared after destroying, so repeated calls do nothing.
        if (confirmationDialog != null)
        {
            UnityEngine.Object.Destroy(confirmationDialog);
            confirmationDialog = null;
        }
    }

    /// <summary>
    /// Closing this way counts as No, so the no-callback runs.
    /// </summary>
    public void CloseConfirmationDialogIfOpened()
    {
        if (isConfirmationDialogOpen)
        {
            NoButtonFunctionality();
        }
    }
}
