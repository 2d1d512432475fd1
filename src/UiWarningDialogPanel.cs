/*
 * A menu panel that shows a localized warning, looked up from the "text" key of Init's parameters,
 * and hides when Back is clicked.
 */
using System.Collections.Generic;
using Assets.Scripts.UI.MainMenuControllers;
using UnityEngine;

public class UiWarningDialogPanel : UiMenuPanel {

    public UiMenuButton BackButton;
    public UILabel WarningText;

	void Start () {
        // Assignment replaces any earlier click handler.
        UIEventListener.Get(BackButton.gameObject).onClick = BackButtonClicked;
	}
	
    public override void Init(Dictionary<string, object> param = null)
    {
        base.Init(param);

        if (param != null && param.ContainsKey("text"))
        {
            WarningText.text = Localization.Get(param["text"] as string);
        }
    }

    void BackButtonClicked(GameObject go)
    {
        Hide();
    }
}
