using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using EZCameraShake;
using Obdatec;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ExtrasTests
{
    /// <summary>Places a game component as the scene held it: on a new object, its fields filled, children
    /// given by set before the object wakes.</summary>
    static T Place<T>(string name, Action<T> set = null, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(parent, false);
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        Host.Fill(c);
        go.SetActive(true);
        return c;
    }

    static GameObject Kid(Component parent, string name, bool active = true)
    {
        var go = parent.transform.Find(name).gameObject;
        go.SetActive(active);
        return go;
    }

    [Fact]
    public void EffectComponentsMoveScaleRotateAndFade()
    {
        var run = new GameRun();
        var rot = Place<RotateAni>("Rot", r => r._RotateDir = RotateAni.RotateDir.Z);
        var locked = Place<RotateAni>("Locked", r => { r.isDeadLock = true; r.transform.localEulerAngles = new Vector3(0, 90, 0); });
        var bag = Place<scaleAni>("Bag");
        bag.StopScale();
        bag.StartScale();
        var color = Place<ColorAni>("Glow", c => { c.InitColor = Color.white; c.EndColor = new Color(1, 0, 0); });
        var ribbon = Place<RibbonAni>("Ribbon", r => { Kid(r, "R0", false); Kid(r, "R1", false); });
        var holder = new GameObject("Fruit");
        var splash = Place<Splash>("Splash2", s => { for (int i = 0; i < 3; i++) Kid(s, "S" + i, false).AddComponent<SpriteRenderer>(); }, holder.transform);
        var row = Place<ExecuteInEdit>("Row", r => { for (int i = 0; i < 3; i++) Kid(r, "C" + i); });
        var half = Place<FruitCutted>("Half", h => { h.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0; h.gameObject.AddComponent<BoxCollider2D>().isTrigger = false; });
        half.transform.position = new Vector3(20, 0);
        run.Do("wait 0.1");
        Assert.True(ribbon.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(ribbon.transform.GetChild(1).gameObject.activeSelf);
        Assert.Null(splash.transform.parent);
        var drop = splash.GetComponentsInChildren<SpriteRenderer>().Single();
        Assert.Equal(new Vector3(-5, 1.8f), row.transform.GetChild(1).position);
        Assert.Equal("FruitContainer2", row.transform.GetChild(2).name);
        run.Do("wait 1.15");
        Assert.Equal(450, rot.transform.eulerAngles.z, 0);
        Assert.Equal(90, locked.transform.localEulerAngles.y);   // locked on X, it keeps the Y it began with
        Assert.Equal(0.9f, bag.transform.localScale.x, 1);
        Assert.True(color.GetComponent<Image>().color.g < 1);
        Assert.True(ribbon.transform.GetChild(1).gameObject.activeSelf);
        Assert.True(drop.color.a < 1);
        Assert.True(half.GetComponent<Collider2D>().isTrigger);
        Assert.True(half.transform.position.y < -0.2f);
        bag.StopScale();
        var scale = bag.transform.localScale;
        run.Do("wait 0.4");
        Assert.Equal(scale, bag.transform.localScale);
        Assert.False(ribbon.transform.GetChild(0).gameObject.activeSelf);
        run.Do("wait 3");
        Assert.True(splash == null);
        Assert.Empty(run.Errors);
    }

    [Fact]
    public void CoinsAreDestroyedAndBannerAndProgressAreSet()
    {
        var run = new GameRun();
        UserData.Money10Progress = 42;
        var money = Place<Money10>("Money10", m => Kid(m, "Progress").AddComponent<Text>());
        var banner = Place<BannerItem>("Banner");
        var coin = Place<CoinDestroy>("Coin");
        var mixer = Place<FruitManager>("Mixer", m => m.gameObject.AddComponent<BoxCollider2D>());
        var piece = new GameObject("Piece") { tag = "Cutted" };
        piece.AddComponent<BoxCollider2D>();
        run.Do("wait 0.1");
        coin.CoinDes();
        run.Do("wait 0.1");
        Assert.True(coin == null);
        Assert.True(piece == null);
        Assert.True(mixer != null);
        Assert.Equal(42, money.slider.value);
        Assert.Equal("42%", money.transform.Find("Progress").GetComponent<Text>().text);
        Assert.Equal(new Vector2(1080, 100.5f), banner.bannerItem.GetComponent<RectTransform>().sizeDelta);
    }

    [Fact]
    public void CameraShakesOnKeyTriggerAndDistance()
    {
        var run = new GameRun();
        var cam = Camera.main.transform;
        cam.gameObject.AddComponent<CameraShaker>();
        Place<ShakeOnKeyPress>("KeyShake", k => k.FadeOutTime = 0.5f);
        run.Do("wait 0.2");
        Assert.Equal(Vector3.zero, cam.localPosition);
        run.Do("key LeftShift\nwait 0.1");
        Assert.NotEqual(Vector3.zero, cam.localPosition);
        run.Do("wait 1");
        Assert.Equal(Vector3.zero, cam.localPosition);

        var zone = Place<ShakeOnTrigger>("Zone", z => z.gameObject.AddComponent<BoxCollider>());
        var player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(10, 0);
        player.AddComponent<BoxCollider>();
        run.Do("wait 0.5");
        Assert.Equal(Vector3.zero, cam.localPosition);
        player.transform.position = Vector3.zero;
        run.Do("wait 0.5");
        Assert.NotEqual(Vector3.zero, cam.localPosition);
        player.transform.position = new Vector3(10, 0);
        run.Do("wait 3.5");
        Assert.Equal(Vector3.zero, cam.localPosition);

        var far = Place<ShakeByDistance>("Quake");
        far.Player.transform.position = new Vector3(20, 0);
        run.Do("wait 0.5");
        Assert.Equal(Vector3.zero, cam.localPosition);
        far.Player.transform.position = new Vector3(3, 0);
        run.Do("wait 0.5");
        Assert.NotEqual(Vector3.zero, cam.localPosition);
        Assert.Empty(run.Errors);
    }

    [Fact]
    public void DebugPanelSkipsAdsSetsLocalTimeAndAddsPropsAndDebris()
    {
        var run = new GameRun();
        run.Do("click UiManager/TestPanel/TestBtn\nselect UiManager/TestPanel/testPanel/ad_dropdown 1\nselect UiManager/TestPanel/testPanel/time_dropdown 1");
        Assert.True(run.Active("UiManager/TestPanel/testPanel"));
        Assert.True(AD.isSkipVideo);
        Assert.True(NetTime.This.isLocalTime);
        run.Do("wait 2\nselect UiManager/TestPanel/testPanel/ad_dropdown 0\nwait 2");
        Assert.False(AD.isSkipVideo);
        Assert.Equal("开启广告", run.Text("GameContral/Tips/TipText"));
        Assert.True(run.Active("GameContral/Tips"));
        run.Do("wait 1.5\nselect UiManager/TestPanel/testPanel/Ecpm_dropdown 1\nclick UiManager/TestPanel/testPanel/addSpeed\nclick UiManager/TestPanel/testPanel/addShuriken\nclick UiManager/TestPanel/testPanel/addMaxDebris");
        Assert.False(run.Active("GameContral/Tips"));
        Assert.False(run.Active("UiManager/TestPanel/Ecpm"));
        Assert.Equal(1, PlayerPrefs.GetInt("SpeedNums"));
        Assert.Equal(1, PlayerPrefs.GetInt("ShurikenNums"));
        Assert.Equal(5, PlayerPrefs.GetFloat("Money10Progress"));
        Assert.Equal("Ecpm:", run.Text("UiManager/TestPanel/Ecpm"));
    }

    [Fact]
    public void TestHandlersRaiseRankPvpAndRedPackets()
    {
        var run = new GameRun();
        const string Panel = "UiManager/TestPanel/testPanel/";
        run.Do("click UiManager/TestPanel/TestBtn\nclick " + Panel + "AddEXP\nclick " + Panel + "AddEXP");
        Assert.Equal(1, UserData.CurDan);
        Assert.Equal("0/" + ResourcesLoad.excelData.BePromotedDatas[1].NeedExp, run.Text("UiManager/mainUi/PVPFieldBtn/DanExp/Text"));
        run.Do("click " + Panel + "REXP");
        Assert.Equal(0, UserData.CurDan);
        Assert.Equal(50, UserData.CurDanExp);
        run.Do("click " + Panel + "SetPVP");
        Assert.Equal("打开还需4场对战", run.Text("UiManager/mainUi/LuckyBagUi/Tips"));
        var hb = UserData.HbNum;
        run.Do("click " + Panel + "AddHb");
        Assert.True(UserData.HbNum > hb);
        Assert.Equal(UserData.HbNum.ToString(), run.Text("UiManager/HbNum"));
        run.Do("click " + Panel + "SetVideo");
        Assert.True(AD.isSkipVideo);
        AD.isSkipVideo = false;
        run.Do("click UiManager/TestPanel/TestBtn");
        Assert.DoesNotContain(run.Do("show UiManager/TestPanel"), l => l.Contains("testPanel"));
    }

    [Fact]
    public void RedPacketsFlyToTheirEndAndThePoolReusesObjects()
    {
        var run = new GameRun();
        int arrived = 0;
        var end = new GameObject("End").transform;
        end.position = new Vector3(0, 10);
        var fly = Place<HBFLY>("HBFLY", h =>
        {
            h.hbprefab = Resources.Load<GameObject>("Prefab/Hb");
            (h.EndPos, h.LeftParent, h.RightParent, h.num) = (end, new GameObject("Left").transform, new GameObject("Right").transform, 2);
        });
        fly.HbFly(end, () => arrived++, 3, end);
        run.Do("wait 1.2");
        Assert.Equal(3, arrived);
        Assert.Equal(3, fly.transform.childCount);
        Assert.All(fly.transform.Cast<Transform>(), t => Assert.False(t.gameObject.activeSelf));
        Assert.Equal(end.position, fly.transform.GetChild(0).position);
        fly.HbFly(end, () => arrived++, 3, fly.transform);
        run.Do("wait 1.2");
        Assert.Equal(6, arrived);
        Assert.Equal(3, fly.transform.childCount);
        fly.HbFly(end, () => arrived++, 2);   // no start: from this object; two of the three icons
        run.Do("wait 1.2");
        Assert.Equal(8, arrived);
        fly.Parabola_HbFly(null, () => arrived++);
        run.Do("wait 1.5");
        Assert.True(fly.LeftParent.GetChild(0).position.x < 0 && fly.RightParent.GetChild(0).position.x > 0);
        run.Do("wait 2");
        Assert.False(fly.LeftParent.GetChild(1).gameObject.activeSelf);
        Assert.Equal(end.position, fly.RightParent.GetChild(1).position);
        Assert.Equal(12, arrived);   // each icon of the two pairs

        var coin = PoolManger.This.CreateObject("coin", Resources.Load<GameObject>("Prefab/Coin"));
        Assert.NotSame(coin, PoolManger.This.CreateObject("coin", Resources.Load<GameObject>("Prefab/Coin")));   // a handed-out object is not handed out again
        PoolManger.This.CollectObject(coin, 0.5f);
        run.Do("wait 0.6");
        Assert.False(coin.activeSelf);
        Assert.Equal(PoolManger.This.transform, coin.transform.parent);
        Assert.Same(coin, PoolManger.This.CreateObject("coin", null));
        Assert.True(coin.activeSelf);
        var stray = new GameObject("stray");
        PoolManger.This.CollectObject(stray);
        run.Do("wait 0.1");
        Assert.True(stray == null);

        // A scene's singleton that another object reads before the singleton's own Awake stays the one instance.
        UnityEngine.Object.DestroyImmediate(GameContral.This.gameObject);
        var scene = new GameObject("Scene");
        scene.SetActive(false);
        Place<ExitGameUi>("ExitGameUi", null, scene.transform);   // reads GameContral.This in OnEnable
        var contral = Place<GameContral>("GameContral", null, scene.transform);
        scene.SetActive(true);
        run.Do("wait 0.1");
        Assert.True(contral != null);
        Assert.Same(contral, GameContral.This);
    }

    [Fact]
    public void PromotionTileShowsNothingWithoutDataAndTheIconWithIt()
    {
        var run = new GameRun();
        var empty = Place<PushItem>("PushItem");
        run.Do("wait 0.1");
        Assert.False(empty.bindObj.activeSelf);

        var data = Path.Combine(AppContext.BaseDirectory, "Resources", "test.json");
        var icon = Path.Combine(run.DataDir, "icon.png");
        File.WriteAllBytes(icon, new byte[] { 137, 80, 78, 71 });
        File.WriteAllText(data, "{\"code\":0,\"data\":{\"nativeList\":[{\"id\":\"7\",\"renderType\":\"icon\",\"icon\":\"file://" + icon + "\"}]}}");
        try
        {
            run = new GameRun();
            var tile = Place<PushItem>("PushItem");
            Assert.Equal(Vector3.zero, tile.bindObj.transform.localScale);
            run.Do("wait 0.5");
            Assert.True(tile.bindObj.activeSelf);
            Assert.Equal(Vector3.one, tile.bindObj.transform.localScale);
            Assert.NotNull(tile.iconRawImage.texture);
            Assert.Single(Directory.GetFiles(tile.imageCachePath));
            tile.iconRawImage.texture = null;
            tile.OnClick();
            run.Do("wait 0.5");
            Assert.NotNull(tile.iconRawImage.texture);
            Assert.Equal(Vector3.one, tile.bindObj.transform.localScale);
            // Each time the SDK marks the manager active, the tile reloads and clears the mark.
            foreach (var time in new[] { 1, 2 })
            {
                Obdatec.XyxManager.Instance.setIsActive(true);
                run.Do("wait 0.1");
                Assert.False(Obdatec.XyxManager.Instance.getIsActive());
            }
            Assert.Empty(run.Errors);
        }
        finally { File.Delete(data); }
    }

    [Fact]
    public void MusicPlaysFromResourcesAndStaysMutedAsSet()
    {
        var run = new GameRun();
        var music = MusicManager.This.GetComponents<AudioSource>();
        Assert.Equal("AGameMain", music[0].clip.name);
        Assert.True(music[0].isPlaying && !music[0].mute);
        run.Do("click UiManager/SetBtn\ntoggle UiManager/SetPanel/MusciBtn on");
        Assert.Equal("click", music[1].clip.name);
        Assert.True(music.All(a => a.mute));
        Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
        run = new GameRun(dataDir: run.DataDir);
        music = MusicManager.This.GetComponents<AudioSource>();
        Assert.True(music[0].isPlaying && music.All(a => a.mute));
        var listener = Camera.main.GetComponent<AudioListener>();
        MusicManager.This.set_sound_mute(false);   // the sound effects alone back on: the listener hears again
        Assert.True(listener.enabled);
        MusicManager.This.set_music_mute(false);
        MusicManager.This.set_music_mute(true);   // the music alone muted: the sound effects stay heard
        Assert.True(listener.enabled);
    }

    [Fact]
    public void SpreadsheetRowsAreReadIntoTheTables()
    {
        var path = Path.Combine(Path.GetTempPath(), "sheet-" + Guid.NewGuid().ToString("N") + ".xlsx");
        Xlsx(path, new[] { "Id", "Grade", "NeedExp", "WinExp", "FailExp", "WinRate", "Name" },
            new object[] { 1, "C", 100, "20_30", "10", 60, "青铜" }, null, new object[] { 2, "B", 200, "25", "15", 50, "白银" });
        var data = ScriptableObject.CreateInstance<ExcelData>();
        data.BePromotedDatas = ExcelRead.ReadBePromotedDatas(path);
        File.Delete(path);
        Assert.Equal(new[] { 1, 2 }, data.BePromotedDatas.Select(r => r.Id));
        var b = data.BePromotedDatas[1];
        Assert.Equal(("B", 200, "25", "15", 50, "白银"), (b.Grade, b.NeedExp, b.WinExp, b.FailExp, b.WinRate, b.Name));
    }

    /// <summary>Writes a one-sheet .xlsx, the OpenXML parts a reader needs: numbers as values, text inline, null an empty row.</summary>
    static void Xlsx(string path, params object[][] rows)
    {
        string Cell(object v, int c, int r) => "<c r=\"" + (char)('A' + c) + r + "\"" +
            (v is string t ? " t=\"inlineStr\"><is><t>" + t + "</t></is></c>" : "><v>" + v + "</v></c>");
        var sheet = new StringBuilder("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
        for (int r = 0; r < rows.Length; r++)
            sheet.Append("<row r=\"" + (r + 1) + "\">" + string.Concat((rows[r] ?? new object[0]).Select((v, c) => Cell(v, c, r + 1))) + "</row>");
        const string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        var parts = new (string, string)[]
        {
            ("_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"" + rel + "/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>"),
            ("xl/workbook.xml", "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"" + rel + "\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>"),
            ("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"" + rel + "/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>"),
            ("xl/worksheets/sheet1.xml", sheet + "</sheetData></worksheet>"),
        };
        using var zip = ZipFile.Open(path, ZipArchiveMode.Create);
        foreach (var (name, xml) in parts)
            using (var w = new StreamWriter(zip.CreateEntry(name).Open())) w.Write(xml);
    }

    [Fact]
    public void HeadPictureIsDownloadedOnceThenTakenFromTheCache()
    {
        var dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        var picture = Path.Combine(dir, "pic", "myhead.png");
        Directory.CreateDirectory(Path.GetDirectoryName(picture));
        File.WriteAllBytes(picture, new byte[] { 137, 80, 78, 71 });
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{\"UserInfo.head\":\"file://" + picture + "\"}");
        var run = new GameRun(dataDir: dir);
        run.Do("wait 0.5");
        Assert.NotEqual("Default", UiManager.This.head.sprite.name);
        Assert.Single(Directory.GetFiles(dir, "*myhead.png.png"));
        File.Delete(picture);
        run = new GameRun(dataDir: dir);
        run.Do("wait 0.5");
        Assert.NotEqual("Default", UiManager.This.head.sprite.name);
        // Another picture whose address ends in the same ten characters is cached on its own.
        var other = Path.Combine(dir, "pic2", "myhead.png");
        Directory.CreateDirectory(Path.GetDirectoryName(other));
        File.WriteAllBytes(other, new byte[] { 137, 80, 78, 71 });
        PlayerPrefs.SetString("UserInfo.head", "file://" + other);
        PlayerPrefs.Save();
        run = new GameRun(dataDir: dir);
        run.Do("wait 0.5");
        Assert.Equal(2, Directory.GetFiles(dir, "*myhead.png.png").Length);
    }

    [Fact]
    public void CountdownsAndRepeatingTasksKeepTheirRules()
    {
        var run = new GameRun();
        var now = DateTime.Now;
        Assert.Equal("07:05", Utils.DisTwoTime(now, now.AddMinutes(7).AddSeconds(5.3)));
        Assert.Equal(("07:05", 2), Utils.Dis_ProTwoTime(now, now.AddMinutes(7).AddSeconds(5.3)));
        Assert.Equal(("0", 10), Utils.Dis_ProTwoTime(now, now.AddSeconds(-1)));
        Assert.Matches(@"^\d\d:\d\d:\d\d$", Utils.DisNextDayTime());
        int ticks = 0;
        Timer.StartSchedule(UiManager.This, 1, () => ticks++, "tick", true);
        var other = Place<scaleAni>("Other");
        Timer.Schedule(other, 5, () => { });
        other.gameObject.SetActive(false);   // another behaviour's task ends with it; the loop stays on its own behaviour
        run.Do("wait 2.5");
        Timer.StopSchedule(UiManager.This, "tick");
        run.Do("wait 2");
        Assert.Equal(2, ticks);
    }
}
