using UnityEngine;

/// <summary>
/// Moves an effect and its direct children onto the "popup" sorting layer so it draws above popups.
/// </summary>
public class MyCfxScrip : MonoBehaviour {

	// Use this for initialization
	void Start () {
        renderer.sortingLayerID = 6; //Установите это выше или нижн других слоев для управления порядком
        renderer.sortingOrder = 6; //Установите это число выше или ниже других спрайтов для управления порядком
        renderer.sortingLayerName = "popup"; //Установите это в имя слоя, чтобы разместить спрайт в определенном слое
        // Only direct children are handled; grandchildren keep their own sorting.
        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            if (transform.GetChild(i).renderer != null)
            {
                transform.GetChild(i).renderer.sortingLayerID = 6; //Установите это выше или нижн других слоев для управления порядком
                transform.GetChild(i).renderer.sortingOrder = 6; //Установите это число выше или ниже других спрайтов для управления порядком
                transform.GetChild(i).renderer.sortingLayerName = "popup"; //Установите это в имя слоя, чтобы разместить спрайт в определенном слое
            }
        }
        
	}
    /// <summary>
    /// Starts the root particle system and those of direct children, skipping any object without
    /// one.
    /// </summary>
    public void play(){
        if (GetComponent<ParticleSystem>()!=null)
        {
            GetComponent<ParticleSystem>().Play();
        }
        for (int i = 0; i < transform.GetChildCount();i++)
        {
            if (transform.GetChild(i).GetComponent<ParticleSystem>() != null)
            {
                transform.GetChild(i).GetComponent<ParticleSystem>().Play();
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
