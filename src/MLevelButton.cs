using UnityEngine;

public class MLevelButton : MButton {

    public GameObject[] stars;

    public void SetStars(int count)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < count);
        }
    }
}
