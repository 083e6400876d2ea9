/*
 * Exercises several ways of sending the debug_json_syncgameplay JSON to the syncgameplay endpoint.
 * Start loads the JSON into a field and then runs Test5 followed by Test2 in sequence; Test1,
 * Test3 and Test4 can be started the same way. Test1 and Test3 build a form by hand: they copy the
 * JSON's string and object fields, add device and app fields, and append an Md5 checksum. Test4
 * and Test5 use the PGConnect builder. Test4 sends the request itself, and Test5 passes it to a
 * PGConnectHandler configured with no validation and no encryption. Sample shows the success and
 * failure callback shape for SampleProjectServerConnect.
 */
using System.Collections;
using System.Collections.Generic;
using PG;
using GALMEZA.Connect;
using GALMEZA.Connect.Result;
using GALMEZA.Connect.Validation;
using GALMEZA.Connect.Encryption;
using UnityEngine;
using UnityEngine.UI;

public class PGConnectExample : MonoBehaviour
{
    JSONObject json;

    IEnumerator Start()
    {
        // Resets the time scale to 1, because each test begins with WaitForSeconds, which scales
        // with Time.timeScale and would never finish at zero.
        Time.timeScale = 1f;

        json = new JSONObject(Resources.Load<TextAsset>("debug_json_syncgameplay").text, -2, false, false);

        // Yielding on each coroutine makes Test2 start only after Test5 has finished.
        yield return this.StartCoroutine(this.Test5());
        yield return this.StartCoroutine(this.Test2());
    }

    IEnumerator Test3(int mode)
    {
        yield return new WaitForSeconds(0.5f);

        PGWWWForm f = new PGWWWForm();
        // Only string and object values are copied; objects are sent as compact JSON text, and
        // numbers, booleans, arrays and nulls are left out of the form.
        for (int i = 0; i < json.Count; i++)
        {
            if (json[i].IsString) f.AddField(json.keys[i], json[i].str);
            else if (json[i].IsObject) f.AddField(json.keys[i], json[i].Print(false));
        }

        f.AddField("app_ver", Application.version);
        f.AddField("os_ver", SystemInfo.operatingSystem);
        f.AddField("lang", Application.systemLanguage.ToString());
        f.AddField("m_device", SystemInfo.deviceModel);
        f.AddField("m_token", SystemInfo.deviceUniqueIdentifier);
        f.AddField("debug", 0);
        f.AddField("reqcount", 1);

        // Concatenation runs left to right on a string, so systemLanguage becomes its enum name
        // and the trailing + 1 + 2 appends the characters "12", not the number 3.
        string t = Application.version + SystemInfo.deviceModel + SystemInfo.operatingSystem + Application.systemLanguage + "11111111" + 1 + 2;

        f.AddField("checksum", Md5.Create(t));

        // Mode 1 sends the request through WebRequest with a 10-second timeout; mode 2 yields on
        // the WWW directly. Any other value builds the form and sends nothing.
        if (mode == 1)
        {
            WWW www = new WWW("https://api.game-sync.example/mobile-service/syncgameplay", f.wwwForm);

            WebRequest.Request(www, timeout: 10f, launcher: this, f: (request =>
            {
            }));
        }
        else
        if (mode == 2)
        {
            WWW www = new WWW("https://api.game-sync.example/mobile-service/syncgameplay", f.wwwForm);
            yield return www;
        }
    }

    IEnumerator Test4()
    {
        yield return new WaitForSeconds(0.5f);

        // Builder chain collects the URL, a username, the JSON input and two null callbacks into
        // one PGConnect before anything is sent.
        PGConnect pg = new PGConnect()
            .AddBasicRequirements()
            .SetUrl("https://api.game-sync.example/mobile-service/syncgameplay")
            .AddInfo("username", "TESTPLAYER0001") // ADD STANDARD CLIENT INFORMATION
            .SetPGInput(json)
            .SetSuccessCallback(null)
            .SetFailedCallback(null)
        ;

        // IF another encode/decode method is needed, we can easily swap this Encrypter
        pg.FinalizePGInput(new NoEncryption());
        // BUILD md5 checksum
        pg.BuildChecksum();

        // Sends the form that PGConnect assembled in pgWWWForm to the URL that SetUrl stored.
        WWW www = new WWW(pg.url, pg.pgWWWForm.wwwForm);

        WebRequest.Request(www, timeout: 10f, launcher: this, f: (request =>
        {
        }));
    }

    IEnumerator Test5()
    {
        yield return new WaitForSeconds(0.5f);

        PGConnect pg = new PGConnect()
            .AddBasicRequirements()
            .SetUrl("https://api.game-sync.example/mobile-service/syncgameplay")
            .AddInfo("username", "TESTPLAYER0001") // ADD STANDARD CLIENT INFORMATION
            .SetPGInput(json)
            .SetSuccessCallback(null)
            .SetFailedCallback(null);

        // Test5 hands sending to the handler, with no internal value, NoValidation and
        // NoEncryption. Results are built by BasicResultFactory, and this component is passed as
        // the launcher.
        PGConnectHandler handler = new PGConnectHandler();
        handler.SetInternalValue(null);
        handler.SetValidator(new NoValidation());
        handler.SetEncrypter(new NoEncryption());

        handler.Connect(pg, new BasicResultFactory(), this);
    }

    IEnumerator Test2()
    {
        yield return new WaitForSeconds(0.5f);

        SampleProjectServerConnect.Test("TESTPLAYER0001", json);
    }

    IEnumerator Test1()
    {
        yield return new WaitForSeconds(0.5f);

        WWWForm f = new WWWForm();
        // Leaves out null values and any type other than string or object, so the form holds the
        // same fields as in Test3.
        for (int i = 0; i < json.Count; i++)
        {
            if (json[i].IsString) f.AddField(json.keys[i], json[i].str);
            else if (json[i].IsObject) f.AddField(json.keys[i], json[i].Print(false));
            else if (json[i].IsNull) continue;
            else if (json[i] == null) continue;
        }

        f.AddField("app_ver", Application.version);
        f.AddField("os_ver", SystemInfo.operatingSystem);
        f.AddField("lang", Application.systemLanguage.ToString());
        f.AddField("m_device", SystemInfo.deviceModel);
        f.AddField("m_token", SystemInfo.deviceUniqueIdentifier);
        f.AddField("debug", 0);
        f.AddField("reqcount", 1);

        string t = Application.version + SystemInfo.deviceModel + SystemInfo.operatingSystem + Application.systemLanguage + "11111111" + 1 + 2;

        f.AddField("checksum", Md5.Create(t));

        WWW www = new WWW("https://api.game-sync.example/mobile-service/syncgameplay", f);

        WebRequest.Request(www, timeout: 10f, launcher: this, f: (request =>
        {
        }));
    }

    /// <summary>
    /// EXAMPLE
    /// </summary>
    void Sample()
    {
        SampleProjectServerConnect.GetInfoFromServer(
            "name",
            "key",
            this.Callback_OnExampleServerConnect_Success,
            this.Callback_OnExampleServerConnect_Failed
        );
    }

    /// <summary>
    /// Branches on connectResult to separate SUCCESS, INVALID_JSON and ERROR outcomes for
    /// processing.
    /// </summary>
    void Callback_OnExampleServerConnect_Success(IResult result)
    {
        // PROCESS RETURN INFORMATION
        if (result.connectResult == ConnectResult.SUCCESS)
        {

        }
        else
        if (result.connectResult == ConnectResult.INVALID_JSON)
        {

        }
        else
        if (result.connectResult == ConnectResult.ERROR)
        {

        }
    }

    void Callback_OnExampleServerConnect_Failed(IResult result)
    {
    }
}
