using UnityEngine;

public class MScene : MonoBehaviour {

    private int screenWidth;
    private int screenHeight;

    void Awake()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        InitGui();
    }
    void Update()
    {
        OnUpdate();
    }
    protected void OnUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackClick();
        }
        if (screenWidth != Screen.width || screenHeight != Screen.height)
        {
            screenWidth = Screen.width;
            screenHeight = Screen.height;
            OnResize();
        }
    }
    protected virtual void InitGui()
    {
    }
    protected virtual void OnResize()
    {
    }
    protected virtual void OnBackClick()
    {
    }
    public MButton getButton(string name)
    {
        return GameObject.Find(name).GetComponent<MButton>();
    }
    public MSound getSound(string name)
    {
        return GameObject.Find(name).GetComponent<MSound>();
    }
}
