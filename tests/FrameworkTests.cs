/*
 * Drives the framework's managers inside the test process, advancing the player loop by hand with
 * Frames, so each asynchronous load, coroutine and update callback moves only when a test calls
 * it. MonoMgr, ResMgr, PoolMgr, ScenesMgr, EventCenter, InputMgr and UIManager are reached through
 * BaseManager<T>.Instence, so their state carries from one test to the next. The probe types exist
 * to reach singleton and panel behaviour that needs a subclass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Used only to watch which component SingletonMono hands out as Instance; the test shows that each
/// newly added component takes over Instance.
/// </summary>
public class ProbeSingleton : SingletonMono<ProbeSingleton>
{
}

/// <summary>
/// On first access to Instance, SingletonMonoAuto builds its own GameObject named after the type,
/// here "ProbeAuto", and keeps returning that one.
/// </summary>
public class ProbeAuto : SingletonMonoAuto<ProbeAuto>
{
}

/// <summary>
/// Records each toggle and slider change that BasePanel passes on, and makes the protected
/// GetControl lookup public for assertions.
/// </summary>
public class ProbePanel : BasePanel
{
    /// <summary>
    /// Holds entries of the form name=value in arrival order, such as "tgl_Music=True" and
    /// "sld_Volume=0.5".
    /// </summary>
    public List<string> changes = new List<string>();

    public override void Init()
    {
    }

    protected override void ToggelOnChange(string toggleName, bool value)
    {
        // A bool formats as True or False and a float such as 0.5 as "0.5", which are the strings
        // the assertions compare.
        changes.Add(toggleName + "=" + value);
    }

    protected override void SliderOnChange(string sliderName, float value)
    {
        changes.Add(sliderName + "=" + value);
    }

    /// <summary>
    /// Looks a control up by its GameObject name and type, and yields null when that object has no
    /// control of type T, as with Toggle on btn_Both.
    /// </summary>
    public T Control<T>(string name) where T : UIBehaviour
    {
        return GetControl<T>(name);
    }
}

/// <summary>
/// The framework's calls, in this process on the stand-in engine; the tests share its scene, one at a time.
/// </summary>
public class FrameworkTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test; unlike HostRun's
    /// fresh folder, every test here shares this one fixed folder.
    /// </summary>
    public FrameworkTests()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-framework-test"));
    }

    /// <summary>
    /// Runs count frames one after another; nothing that waits on a frame advances between calls.
    /// </summary>
    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.RunFrame();
        }
    }

    /// <summary>
    /// Records the frame number each time it resumes and never finishes on its own, so the length
    /// of ticks counts its resumes until it is stopped.
    /// </summary>
    private static IEnumerator Count(List<int> ticks)
    {
        while (true)
        {
            ticks.Add(Time.frameCount);
            yield return null;
        }
    }

    [Fact]
    public void MonoMgrResMgrAndPoolMgrWorkOverFrames()
    {
        MonoMgr mono = BaseManager<MonoMgr>.Instence;
        int updates = 0;
        UnityEngine.Events.UnityAction update = () => updates++;
        // The callback runs once on each of the three frames; after removal the fourth frame adds
        // nothing, so the count is 3 and not 4.
        mono.AddUpdateFunc(update);
        Frames(3);
        mono.RemoveUpdateFunc(update);
        Frames(1);
        Assert.Equal(3, updates);

        // A loaded GameObject comes back as an instance placed in the scene, while the TextAsset
        // below is the same object Resources.Load returns.
        GameObject panel = BaseManager<ResMgr>.Instence.Load<GameObject>("UI/Panel/GameEndPanel");
        Assert.Contains(panel.GetComponent<GameEndPanel>(), Object.FindObjectsOfType<GameEndPanel>());
        TextAsset text = BaseManager<ResMgr>.Instence.Load<TextAsset>("Jsons/LevelInfo");
        Assert.Same(Resources.Load<TextAsset>("Jsons/LevelInfo"), text);
        GameObject loaded = null;
        Sprite sprite = null;
        // The callbacks do not fire during the call, as the null check right after shows; two
        // frames are enough to deliver both.
        BaseManager<ResMgr>.Instence.LoadAsync<GameObject>("LevelObj/deadAnimObj", obj => loaded = obj);
        BaseManager<ResMgr>.Instence.LoadAsync<Sprite>("TipImage/tip_2", obj => sprite = obj);
        Assert.Null(loaded);
        Frames(2);
        Assert.Contains(loaded.GetComponent<DeadAnim>(), Object.FindObjectsOfType<DeadAnim>());
        Assert.Equal("tip_2", sprite.name);

        PoolMgr pool = BaseManager<PoolMgr>.Instence;
        List<GameObject> got = new List<GameObject>();
        // The pool is empty, so each request loads asynchronously; the objects come back named
        // after the pool, "dead", with no "(Clone)".
        pool.GetObj("LevelObj/deadAnimObj", "dead", got.Add);
        pool.GetObj("LevelObj/deadAnimObj", "dead", got.Add);
        Frames(2);
        Assert.Equal(new[] { "dead", "dead" }, got.ConvertAll(o => o.name));
        // Pushing deactivates an object and parks it under a child named after the pool, itself
        // under an object named Pool.
        pool.PushObj("dead", got[0]);
        pool.PushObj("dead", got[1]);
        Assert.False(got[0].activeSelf);
        Assert.Equal("Pool", got[1].transform.parent.parent.name);
        Assert.Equal("dead", got[1].transform.parent.name);
        // With objects in the pool the request is answered during the call, no frames needed, and
        // the object pushed first comes back active and unparented.
        pool.GetObj("LevelObj/deadAnimObj", "dead", got.Add);
        Assert.Same(got[0], got[2]);
        Assert.True(got[2].activeSelf);
        Assert.Null(got[2].transform.parent);
        // Clear empties the pool's bookkeeping, so the next request loads anew and has not
        // answered yet, leaving three objects; the parked got[1] is still alive afterwards.
        pool.Clear();
        pool.GetObj("LevelObj/deadAnimObj", "dead", got.Add);
        Assert.Equal(3, got.Count);
        Frames(2);
        Assert.NotSame(got[1], got[3]);
        Assert.True(got[1]);

        List<int> ticks = new List<int>();
        // Starting runs the coroutine up to its first yield at once, so one tick is recorded right
        // away; two frames add two more, and after the stop the extra frame adds none, giving 3.
        Coroutine counting = mono.StartCoroutine(Count(ticks));
        Frames(2);
        mono.StopCoroutine(counting);
        Frames(1);
        Assert.Equal(3, ticks.Count);
        // The immediate first tick brings the count to 4; StopAllCoroutines then cancels it before
        // any frame resumes it.
        mono.StartCoroutine(Count(ticks));
        mono.StopAllCoroutines();
        Frames(2);
        Assert.Equal(4, ticks.Count);
    }

    [Fact]
    public void ScenesSingletonsAndKeptObjects()
    {
        // Each loaded scene holds one object named after it plus "Object", so a test can tell
        // which scene is loaded by finding that object.
        SceneManager.sceneBuilder = name => new GameObject(name + "Object");
        GameObject kept = new GameObject("Kept");
        // The DontDestoryOnLoad component keeps Kept alive through scene loads; Lost has none and
        // is gone after the load.
        kept.AddComponent<DontDestoryOnLoad>();
        GameObject lost = new GameObject("Lost");
        Assert.Null(ProbeSingleton.Instance);
        ProbeSingleton first = new GameObject().AddComponent<ProbeSingleton>();
        Assert.Same(first, ProbeSingleton.Instance);
        ProbeSingleton second = new GameObject().AddComponent<ProbeSingleton>();
        Assert.Same(second, ProbeSingleton.Instance);
        ProbeAuto auto = ProbeAuto.Instance;
        Assert.Equal("ProbeAuto", auto.gameObject.name);
        Assert.Same(auto, ProbeAuto.Instance);
        Frames(1);

        bool existed = true;
        // existed starts true so the assertion proves the callback already ran during the call and
        // found no SceneAObject; that object appears only after the next frame.
        BaseManager<ScenesMgr>.Instence.LoadScene("SceneA", () => existed = GameObject.Find("SceneAObject") != null);
        Assert.False(existed);
        Frames(1);
        Assert.NotNull(GameObject.Find("SceneAObject"));
        Assert.True(kept);
        Assert.False(lost);
        Assert.Same(auto, ProbeAuto.Instance);

        List<object> progress = new List<object>();
        // The progress values arrive boxed as floats, so the list compares against object values
        // 0f, 0f and 0.9f.
        BaseManager<EventCenter>.Instence.AddEventListener("UPDATE_SCENE_PROGRESS", progress.Add);
        bool loaded = false;
        // The callback has not run after two frames and runs on the third, once SceneB's object
        // exists; SceneA's object has been removed by then, while Kept survives.
        BaseManager<ScenesMgr>.Instence.LoadSceneAsync("SceneB", () => loaded = GameObject.Find("SceneBObject") != null);
        Frames(2);
        Assert.False(loaded);
        Frames(1);
        Assert.True(loaded);
        Assert.Equal(new object[] { 0f, 0f, 0.9f }, progress);
        Assert.Null(GameObject.Find("SceneAObject"));
        Assert.True(kept);
    }

    [Fact]
    public void AdManderHandsPlatformChangesToItsSubscribers()
    {
        List<string> platforms = new List<string>();
        // The handler is registered on a static event before the component exists, and it receives
        // the string carried by the PlatformChangeCallBack message.
        AdMander.platformChangeAction += platforms.Add;
        GameObject adMander = new GameObject("AdMander");
        adMander.AddComponent<AdMander>();
        adMander.SendMessage("PlatformChangeCallBack", "huawei");
        Assert.Equal(new[] { "huawei" }, platforms);
    }

    [Fact]
    public void InputMgrSendsWasdOnceChecking()
    {
        List<object> downs = new List<object>();
        List<object> ups = new List<object>();
        BaseManager<EventCenter>.Instence.AddEventListener("GET_KEY_DOWN", downs.Add);
        BaseManager<EventCenter>.Instence.AddEventListener("GET_KEY_UP", ups.Add);
        InputMgr input = BaseManager<InputMgr>.Instence;
        // W is pressed while checking is off, so no event is sent for it.
        Input.keysDown.Add(KeyCode.W);
        Frames(1);
        Assert.Empty(downs);
        // With checking on, A and S each raise GET_KEY_DOWN and D raises GET_KEY_UP; over two
        // frames each key is reported just once.
        input.SetCheck(true);
        Input.keysDown.Add(KeyCode.A);
        Input.keysDown.Add(KeyCode.S);
        Input.keysUp.Add(KeyCode.D);
        Frames(2);
        input.SetCheck(false);
        Assert.Equal(new object[] { KeyCode.A, KeyCode.S }, downs);
        Assert.Equal(new object[] { KeyCode.D }, ups);
    }

    [Fact]
    public void UIManagerLayersPanelsAndControls()
    {
        UIManager ui = BaseManager<UIManager>.Instence;
        // The four layers are objects named Bot, Mid, Top and System.
        Assert.Equal(new[] { "Bot", "Mid", "Top", "System" },
            Array.ConvertAll(new[] { E_UILayer.Bot, E_UILayer.Mid, E_UILayer.Top, E_UILayer.System }, l => ui.GetLayerFather(l).name));
        // Hiding a panel that was never shown is allowed and must not throw.
        ui.HidePanel<GetTipPanel>();
        int shown = 0;
        // The panel loads asynchronously: absent after one frame, present under the Top layer
        // after two.
        ui.ShowPanel<GameEndPanel>(panel => shown++);
        Frames(1);
        Assert.Null(ui.GetPanel<GameEndPanel>());
        Frames(1);
        Assert.Same(ui.GetLayerFather(E_UILayer.Top), ui.GetPanel<GameEndPanel>().transform.parent);
        // Showing a panel that already exists runs its callback during the call, which brings
        // shown to 2 with no frame in between.
        ui.ShowPanel<GameEndPanel>(panel => shown++);
        Assert.Equal(2, shown);
        Frames(10);
        // GetPanel is checked only after ten more frames, so the panel need not vanish on the call
        // itself.
        ui.HidePanel<GameEndPanel>();
        Frames(10);
        Assert.Null(ui.GetPanel<GameEndPanel>());

        GameObject root = new GameObject("Probe");
        Toggle toggle = new GameObject("tgl_Music").AddComponent<Toggle>();
        Slider slider = new GameObject("sld_Volume").AddComponent<Slider>();
        GameObject both = new GameObject("btn_Both");
        both.AddComponent<Image>();
        Button button = both.AddComponent<Button>();
        // The controls are children before ProbePanel is added, so the panel's setup can find them
        // by their object names.
        foreach (GameObject child in new[] { toggle.gameObject, slider.gameObject, both })
        {
            child.transform.SetParent(root.transform);
        }
        ProbePanel probe = root.AddComponent<ProbePanel>();
        // Only the toggle and the slider report changes; btn_Both adds nothing to the list.
        toggle.isOn = true;
        slider.value = 0.5f;
        Assert.Equal(new[] { "tgl_Music=True", "sld_Volume=0.5" }, probe.changes);
        Assert.Same(button, probe.Control<Button>("btn_Both"));
        Assert.Null(probe.Control<Toggle>("btn_Both"));

        List<EventTriggerType> events = new List<EventTriggerType>();
        // Both calls share one EventTrigger on the button's object, with one entry each, invoked
        // here in the order they were added.
        UIManager.AddCustomEventListener(button, EventTriggerType.PointerDown, data => events.Add(EventTriggerType.PointerDown));
        UIManager.AddCustomEventListener(button, EventTriggerType.PointerClick, data => events.Add(EventTriggerType.PointerClick));
        EventTrigger trigger = Assert.Single(both.GetComponents<EventTrigger>());
        Assert.Equal(2, trigger.triggers.Count);
        trigger.triggers.ForEach(entry => entry.callback.Invoke(null));
        Assert.Equal(new[] { EventTriggerType.PointerDown, EventTriggerType.PointerClick }, events);
    }

    [Fact]
    public void JsonMgrSavesAndReadsBothFormats()
    {
        // Each format gets its own file name, "ProbeLitJson" or "ProbeJsonUtility", so the two
        // round trips cannot read each other's files.
        foreach (JsonType type in new[] { JsonType.LitJson, JsonType.JsonUtility })
        {
            JsonMgr.Instance.SaveData(new LevelInfo { id = 3, levelName = "Level_3" }, "Probe" + type, type);
            LevelInfo read = JsonMgr.Instance.ReadData<LevelInfo>("Probe" + type, type);
            Assert.Equal((3, "Level_3"), (read.id, read.levelName));
        }
        // Reading a file that does not exist yields a new UserData, whose energyValue is 20.
        Assert.Equal(20, JsonMgr.Instance.ReadData<UserData>("Missing").energyValue);
        string streamed = Path.Combine(Application.streamingAssetsPath, "ProbeLitJson.json");
        Directory.CreateDirectory(Application.streamingAssetsPath);
        // ProbeLitJson was saved above with id 3, yet the read returns 9, so a file in
        // streamingAssetsPath wins over the saved one; the finally block deletes it so later runs
        // read the saved file.
        File.WriteAllText(streamed, "{\"id\":9}");
        try
        {
            Assert.Equal(9, JsonMgr.Instance.ReadData<LevelInfo>("ProbeLitJson").id);
        }
        finally
        {
            File.Delete(streamed);
        }
    }
}
