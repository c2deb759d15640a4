using UnityEngine;

public class MApplication {

    private static MApplication _instance;
    public static MApplication instance
    {
        get
        {
            if (_instance == null)
                _instance = new MApplication();
            return _instance;
        }
    }
    public int currentLevel;
    public MProfile profile = new MProfile();
    private bool _pause;
    public bool pause
    {
        get { return _pause; }
        set { _pause = value; Time.timeScale = value ? 0 : 1; }
    }
    public Rect worldViewArea
    {
        get
        {
            Camera camera = Camera.main;
            float height = camera.orthographicSize * 2;
            float width = height * Screen.width / Screen.height;
            Vector3 pos = camera.transform.position;
            return new Rect(pos.x - width / 2, pos.y - height / 2, width, height);
        }
    }
}
