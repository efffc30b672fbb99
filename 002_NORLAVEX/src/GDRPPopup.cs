/*
 * Consent popup with two buttons. OnInit chooses the policy URL from the build environment.
 * OnStart wires the button handlers and OnDestroy removes them. Agreeing stores a flag under
 * GDRPPrefs and closes the window. Learn more opens the chosen URL in the platform's browser.
 */
using System;
using System.Linq;
using NORLAVEX.Build;
using NORLAVEX.Core.ZenjectUi.Presenters;
using UnityEngine;
using UnityEngine.UI;

public class GDRPPopup : WindowPresenter
{
    /// <summary>
    /// Public so other code can check whether the player has agreed; a value of 1 means agreed.
    /// </summary>
    public const string GDRPPrefs = "GDRP";

    private const string ProdUrl = "https://game-studio.example/terms-of-use.html";
    private const string DevUrl = "https://dev-studio.example/privacy-and-cookie-policy.html";    

    private Button _learnMoreButton;
    private Button _agreeMoreButton;

    private string _policyUrl;

    /// <summary>
    /// Button lookups use child names, so renaming those objects breaks binding.
    /// </summary>
    public override void BindComponents()
    {
        base.BindComponents();

        BindComponent("LearnMoreButton", out _learnMoreButton);
        BindComponent("AgreeButton", out _agreeMoreButton);
    }

    protected override void OnInit()
    {
        base.OnInit();

        // Any environment name containing "prod" selects ProdUrl, and every other name selects
        // DevUrl.
        _policyUrl = BuildInfo.Load().Environment.Contains("prod") ? ProdUrl : DevUrl;
    }

    protected override void OnStart()
    {
        base.OnStart();

        _learnMoreButton.onClick.AddListener(OnLearnMoreButtonClick);
        _agreeMoreButton.onClick.AddListener(OnAgreeButtonClick);        
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        _learnMoreButton.onClick.RemoveListener(OnLearnMoreButtonClick);
        _agreeMoreButton.onClick.RemoveListener(OnAgreeButtonClick);
    }

    private void OnAgreeButtonClick()
    {
        // The flag is set but PlayerPrefs.Save is not called here, so it persists only when Unity
        // next saves prefs.
        PlayerPrefs.SetInt(GDRPPrefs, 1);
        OnCloseClick();
    }

    private void OnLearnMoreButtonClick()
    {
        Debug.Log("Learn more");
        Application.OpenURL(_policyUrl);
    }
}
