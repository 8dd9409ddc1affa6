// Builds "[1]Loading", the first scene: the camera, the persistent GameManager (with the language
// table on the same object) and SoundController, the tutorial router, and the loading bar that
// LoadingController fills before the menu is activated.
using UnityEngine;
using UnityEngine.UI;

public static class LoadingScene
{
    // Maps in the campaign (three planets of ten and map 31, so boss 3's map 30 can be won), heroes (Player1..5), a boss every ten maps.
    public const int CountMap = 31, CountChar = 5, BossAppearinLevel = 10;

    public static void Build()
    {
        var cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 0f, -10f);
        cam.AddComponent<Camera>().orthographicSize = 5f;

        // GameManager keeps its object with DontDestroyOnLoad; LanguageManager lives on it so the
        // language table is there in every later scene.
        var manager = new GameObject("GameManager");
        var gm = manager.AddComponent<GameManager>();
        gm.CountMap = CountMap;
        gm.CountChar = CountChar;
        gm.BossAppearinLevel = BossAppearinLevel;
        manager.AddComponent<LanguageManager>();

        // SoundController keeps itself (DontDestroyOnLoad); a later copy destroys itself.
        var soundGo = new GameObject("SoundController");
        var sound = soundGo.AddComponent<SoundController>();
        sound.bgSound = soundGo.AddComponent<AudioSource>();
        sound.sfxSound = soundGo.AddComponent<AudioSource>();
        sound.TulasserBossLoop = soundGo.AddComponent<AudioSource>();
        sound.TulasserBossLoopVoi1 = soundGo.AddComponent<AudioSource>();
        sound.TulasserBossLoopVoi2 = soundGo.AddComponent<AudioSource>();
        sound.TulasserBossLoopVoi3 = soundGo.AddComponent<AudioSource>();

        // Routes a save whose tutorial is not complete (this scene only, so it runs at each start).
        new GameObject("TutorialGame").AddComponent<TutorialGame>();

        var canvas = new GameObject("Canvas");
        var bar = new GameObject("LoadingBar");
        bar.transform.SetParent(canvas.transform);
        var barImage = bar.AddComponent<Image>();
        barImage.fillAmount = 0f;
        var marker = new GameObject("LoadingMarker");
        marker.transform.SetParent(bar.transform);
        marker.transform.localPosition = new Vector3(-349f, 0f, 0f);

        var loading = new GameObject("LoadingController").AddComponent<LoadingController>();
        loading.imLoading = barImage;
        loading.imLoadingTran = marker.transform;
    }
}
