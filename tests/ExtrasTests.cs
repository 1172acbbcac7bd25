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
    /// made by set before the object wakes.</summary>
    static T Place<T>(string name, Action<T> set = null, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(parent, false);
        var c = Host.Fill(go.AddComponent<T>());
        set?.Invoke(c);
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

        var far = Place<ShakeByDistance>("Quake", q => q.Player.transform.position = new Vector3(20, 0));
        run.Do("wait 0.5");
        Assert.Equal(Vector3.zero, cam.localPosition);
        far.Player.transform.position = new Vector3(3, 0);
        run.Do("wait 0.5");
        Assert.NotEqual(Vector3.zero, cam.localPosition);
        Assert.Empty(run.Errors);
    }
}
