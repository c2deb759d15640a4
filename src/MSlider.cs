using UnityEngine;

public class MSlider : MUIComponent {

    public float value
    {
        get { return transform.GetChild(0).localScale.x; }
        set { Vector3 scale = transform.GetChild(0).localScale; scale.x = value; transform.GetChild(0).localScale = scale; }
    }
}
