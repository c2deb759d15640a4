// The scenes "Menu", "Levels" and "Game", built in code as their scene files would hold them.
// All art is a blank placeholder; prefabs are assets outside the scene.
using System;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.scenes["Menu"] = MenuScene;
        Engine.scenes["Levels"] = LevelsScene;
        Engine.scenes["Game"] = GameScene;
    }

    static GameObject Make(string name, GameObject parent, params Type[] types)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        foreach (var t in types) g.AddComponent(t);
        return g;
    }

    static GameObject At(GameObject g, float x, float y)
    {
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    static GameObject SpriteObject(string name, GameObject parent = null) { return Make(name, parent, typeof(SpriteRenderer), typeof(MSprite)); }

    static T Button<T>(string name, GameObject parent = null) where T : MButton
    {
        return Make(name, parent, typeof(SpriteRenderer), typeof(Collider2D), typeof(T)).GetComponent<T>();
    }

    static MButton Button(string name, GameObject parent = null) { return Button<MButton>(name, parent); }

    static tk2dTextMesh Label(string name, GameObject parent) { return Make(name, parent, typeof(MeshRenderer), typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>(); }

    static GameObject Effect(string name, GameObject parent = null) { return Make(name, parent, typeof(Renderer), typeof(ParticleSystem), typeof(MyCfxScrip)); }

    static GameObject MainCamera(float size)
    {
        var g = At(Make("MainCamera", null, typeof(Camera)), 0, 0);
        g.tag = "MainCamera";
        g.GetComponent<Camera>().orthographicSize = size;
        return g;
    }

    static void LevelsScene()
    {
        SpriteObject("Back");
        At(Button("BackBtn").gameObject, -7.5f, 4.4f);
        Make("UpSnd", null, typeof(AudioSource), typeof(MSound));
        Make("DownSnd", null, typeof(AudioSource), typeof(MSound));
        var tile = Button<MLevelButton>("Tile");
        tile.stars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            tile.stars[i] = SpriteObject("Star" + (i + 1), tile.gameObject);
            tile.stars[i].SetActive(false);
        }
        Label("Number", tile.gameObject);
        MainCamera(5).AddComponent<Levels>().tile = tile.gameObject;
    }

    static void MenuScene()
    {
        MainCamera(1);
        var rate = Make("RatePrompt", null, typeof(SpriteRenderer)).AddComponent<RateScript>();
        rate.stars = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            rate.stars[i] = Button("RateStar" + (i + 1), rate.gameObject).gameObject;
            Make("Light", rate.stars[i], typeof(SpriteRenderer)).renderer.enabled = false;
        }
        var label = Make("RateLabel", rate.gameObject, typeof(MeshRenderer), typeof(tk2dTextMesh)).AddComponent<LabelUpUi>();
        label.sortingLayerName = "popup";
        label.text = "Rate us:";
        rate.rateLabel = label;
    }

    static GameObject Popup(string name, dynamic popup)
    {
        GameObject g = popup.gameObject;
        popup.label = Label(name + "Label", g);
        popup.menuBtn = Button(name + "Menu", g);
        popup.resumeBtn = Button(name + "Resume", g);
        popup.replayBtn = Button(name + "Replay", g);
        popup.back = SpriteObject(name + "Back", g);
        g.SetActive(false);
        return g;
    }

    static GameObject Piece(string name)
    {
        var g = Make(name, null, typeof(SpriteRenderer));
        for (int i = 0; i < 2; i++)
            At(Make("Bonus", g, typeof(SpriteRenderer), typeof(Collider2D)), 15 + 20 * i, 27).tag = "Bonus";
        return Engine.Prefab(g);
    }

    static GameObject Form(string name, GameObject player)
    {
        var g = Make(name, player, typeof(SpriteRenderer), typeof(MSprite), typeof(Collider2D), typeof(Rigidbody2D));
        g.tag = "Player";
        return g;
    }

    static MSlider Slider(string name)
    {
        var g = Make(name, null, typeof(MSlider));
        Make(name + "Fill", g, typeof(SpriteRenderer));
        return g.GetComponent<MSlider>();
    }

    static void GameScene()
    {
        Button("PauseBtn");
        var pause = Popup("Pause", Make("Pause", null, typeof(MPause)).GetComponent<MPause>());
        var finish = Make("Finish", null, typeof(MFinish)).GetComponent<MFinish>();
        finish.stars = new GameObject[3];
        finish.starsFill = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            finish.stars[i] = SpriteObject("Star" + (i + 1), finish.gameObject);
            Effect("StarEffect", finish.stars[i]);
            finish.starsFill[i] = SpriteObject("Fill" + (i + 1), finish.gameObject);
            finish.starsFill[i].SetActive(false);
        }
        Popup("Finish", finish);

        var player = Make("player1", null, typeof(PlayerScript)).GetComponent<PlayerScript>();
        player.transformToCar = Button("CarBtn");
        player.transformToRobot = Button("RobotBtn");
        player.transformToPlane = Button("PlaneBtn");
        player.JumpRobotBtn = Button("JumpBtn");
        player.hpSlider = Slider("HpBar");
        player.oilSlider = Slider("FuelBar");
        player.vsplesk = Engine.Prefab(Effect("Splash"));
        player.boom = Engine.Prefab(Effect("Explosion"));
        player.conteiners = new[] { At(Form("car", player.gameObject), 0, 1), Form("robot", player.gameObject), Form("plane", player.gameObject) };
        player.conteiners[1].AddComponent<Animator>();
        player.conteiners[2].AddComponent<PlaneScript>();
        player.conteiners[1].SetActive(false);
        player.conteiners[2].SetActive(false);

        var score = Label("Score", At(SpriteObject("ScoreIcon"), -7, 3.5f));
        score.gameObject.AddComponent<MLabel>();
        score.gameObject.AddComponent<LabelResize>();

        Make("startTerrain", null, typeof(EdgeCollider2D), typeof(TerrainEditor2D), typeof(MyTerrainScript));
        var terrain = Make("LevelTerrain", null, typeof(EdgeCollider2D), typeof(TerrainEditor2D), typeof(TerrainRandomScript));
        terrain.GetComponent<TerrainRandomScript>().finishTerrain = Make("TerrainFinish", null, typeof(Collider2D), typeof(finishScript));
        Make("AdmobVNTISInterstitialObject", null, typeof(AdmobVNTIS_Interstitial));

        var game = At(MainCamera(4), 4, 1).AddComponent<Game>();
        game.pause = pause;
        game.finish = finish.gameObject;
        game.player = player.gameObject;
        game.arrTerrain = new[] { Piece("Hills"), Piece("Bridge") };
        game.toplivo = Engine.Prefab(Make("Fuel", null, typeof(SpriteRenderer), typeof(Collider2D)));
        game.finishTerrain = Engine.Prefab(Make("FinishPiece", null, typeof(Collider2D), typeof(finishScript)));
        game.scoreLabel = score;
    }
}
