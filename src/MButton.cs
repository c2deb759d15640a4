using UnityEngine;

public class MButton : MSprite {

    public delegate void ButtonHandler(MButton target);
    public ButtonHandler onDown;
    public ButtonHandler onClick;
    public bool enable = true;

    void OnMouseDown()
    {
        if (enable && onDown != null)
            onDown(this);
    }
    void OnMouseUpAsButton()
    {
        if (enable && onClick != null)
            onClick(this);
    }
    public void enableBtnOnSec(float sec)
    {
        enable = false;
        Invoke("enableBtn", sec);
    }
    private void enableBtn()
    {
        enable = true;
    }
}
