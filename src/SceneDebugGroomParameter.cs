/*
 * Developer screen for tuning values. Start copies stored values from SaveManager into the
 * inspector-assigned fields. Enter parses every field as a float, stores it and returns to
 * SceneDebugRoom, while Default deletes the stored values and reloads this scene so the fields are
 * refilled. Other buttons reset or grant costumes, items and coins through SaveManager, or set
 * SceneWorld.StageKind and open SceneShop.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SceneDebugGroomParameter : MonoBehaviour
{
    public InputField[] jumpPowers;
    public InputField[] moveSpeedLimits;
    public InputField[] acceleratingPower;
    public InputField[] joypadSensitives;
    public InputField[] panelSpeedLimit;
    public InputField[] infoNum;
    public InputField noDamageTime;

    // Use this for initialization
    void Start()
    {
        LoadParameters();
    }

    public void OnClickEnter()
    {
        // float.Parse throws on empty or non-numeric text, which stops this method part way:
        // fields already handled stay saved and the scene does not change. Each array index is
        // passed to SaveManager as the slot index, so field order must match the stored slots.
        for (int i = 0; i < jumpPowers.Length; ++i)
        {
            SaveManager.saveDebugGroomParameterJumpPower(i, float.Parse(jumpPowers[i].text));
        }

        for (int i = 0; i < moveSpeedLimits.Length; ++i)
        {
            SaveManager.saveDebugGroomParameterMoveSpeedLimit(i, float.Parse(moveSpeedLimits[i].text));
        }

        for (int i = 0; i < acceleratingPower.Length; ++i)
        {
            SaveManager.saveDebugGroomParameterMoveAcceleratingPower(i, float.Parse(acceleratingPower[i].text));
        }

        for( int i=0; i< panelSpeedLimit.Length; ++i )
        {
            SaveManager.saveDebugGroomParameterArrowSpeedLimit(i, float.Parse(panelSpeedLimit[i].text));
        }
        // joypadSensitives needs at least two fields: index 0 holds the positive sensitivity and
        // index 1 the negative one.
        SaveManager.saveDebugGroomParameterJoypadSensitivityPositive( float.Parse(joypadSensitives[0].text));
        SaveManager.saveDebugGroomParameterJoypadSensitivityNegative( float.Parse(joypadSensitives[1].text));
        SaveManager.saveDebugGroomParameterNoDamage(float.Parse(noDamageTime.text));

        Application.LoadLevel("SceneDebugRoom");
    }

    public void OnClickCancel()
    {
        Application.LoadLevel("SceneDebugRoom");
    }

    private void LoadParameters()
    {
        for (int i = 0; i < jumpPowers.Length; ++i)
        {
            // Concatenating with an empty string formats the float with the current culture, the
            // same culture float.Parse uses when OnClickEnter reads it back.
            jumpPowers[i].text = "" + SaveManager.loadDebugGroomParameterJumpPower(i);
        }

        for (int i = 0; i < moveSpeedLimits.Length; ++i)
        {
            moveSpeedLimits[i].text = "" + SaveManager.loadDebugGroomParameterMoveSpeedLimit(i);
        }

        for (int i = 0; i < acceleratingPower.Length; ++i)
        {
            acceleratingPower[i].text = "" + SaveManager.loadDebugGroomParameterMoveAcceleratingPower(i);
        }

        for (int i = 0; i < panelSpeedLimit.Length; ++i)
        {
            panelSpeedLimit[i].text = "" + SaveManager.loadDebugGroomParameterArrowSpeedLimit(i);
        }

        // infoNum is display-only: it shows SceneWarmUp.info entries and is never saved, and info
        // must have at least as many entries as infoNum has fields.
        for (int i = 0; i < infoNum.Length; ++i)
        {
            infoNum[i].text = "" + SceneWarmUp.info[i];
        }

        joypadSensitives[0].text = "" + SaveManager.loadDebugGroomParameterJoypadSensitivityPositive();
        joypadSensitives[1].text = "" + SaveManager.loadDebugGroomParameterJoypadSensitivityNegative();

        noDamageTime.text = "" + SaveManager.loadDebugGroomParameterNoDamage();
    }

    /// <summary>
    /// Removes every stored value this screen writes, covering the same indices as the field arrays
    /// plus the two sensitivities and the no-damage time.
    /// </summary>
    private void deleteParameters()
    {
        for (int i = 0; i < jumpPowers.Length; ++i)
        {
            SaveManager.deleteDebugGroomParameterJumpPower(i);
        }

        for (int i = 0; i < moveSpeedLimits.Length; ++i)
        {
            SaveManager.deleteDebugGroomParameterMoveSpeedLimit(i);
        }

        for (int i = 0; i < acceleratingPower.Length; ++i)
        {
            SaveManager.deleteDebugGroomParameterMoveAcceleratingPower(i);
        }

        for (int i = 0; i < panelSpeedLimit.Length; ++i)
        {
            SaveManager.deleteDebugGroomParameterArrowSpeedLimit(i);
        }
        SaveManager.deleteDebugGroomParameterJoypadSensitivityPositive();
        SaveManager.deleteDebugGroomParameterJoypadSensitivityNegative();

        SaveManager.deleteDebugGroomParameterNoDamage();
    }

    public void OnClickDefault()
    {
        deleteParameters();
        // Reloading the current level runs Start again, so LoadParameters refills every field from
        // the cleared storage.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void OnClickCostumeReset()
    {
        SaveManager.deletAllGetCostume();
    }

    public void OnClickItemNumReset()
    {
        SaveManager.deletGetUpTDrink();
        SaveManager.deletHopupTimer();
        SaveManager.deletStand();
        SaveManager.deletCoinWorld();
    }

    /// <summary>
    /// Calls the SaveManager methods with the 02 suffix for the same four items that
    /// OnClickItemNumReset deletes.
    /// </summary>
    public void OnClickItemNum90Reset()
    {
        SaveManager.saveGetUpTDrink02();
        SaveManager.saveGetHopupTimer02();
        SaveManager.saveGetStand02();
        SaveManager.saveGetCoinWorld02();
    }

    public void OnClickCoinGetReset()
    {
        // Adds 500000 coins to the current count rather than setting it.
        SaveManager.addCoinCount(500000);
    }

    public void OnClickTobioShopGrassButton()
    {
        // StageKind is static, so the value set here (0, 1 or 2 from the three shop buttons) is
        // still held when SceneShop loads.
        SceneWorld.StageKind = 0;
        StartCoroutine(LoadSceneTobioShop());
    }

    public void OnClickTobioShopDesertButton()
    {
        SceneWorld.StageKind = 1;
        StartCoroutine(LoadSceneTobioShop());
    }

    public void OnClickTobioShopVolcanoButton()
    {
        SceneWorld.StageKind = 2;
        StartCoroutine(LoadSceneTobioShop());
    }

    IEnumerator LoadSceneTobioShop()
    {
        NowLoadingSimple.Show();
        AsyncOperation asyncState = Application.LoadLevelAsync("SceneShop");
        asyncState.allowSceneActivation = false;

        // Polls every frame until loading reaches 0.9, where it stops while activation is held.
        // After a one-second pause, activation is allowed and the loading screen is hidden before
        // waiting on the operation.
        while (asyncState.progress < 0.9f)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1.0f);
        asyncState.allowSceneActivation = true;
        NowLoadingSimple.Hide();

        yield return asyncState;
    }
}
