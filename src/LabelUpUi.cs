using UnityEngine;

public class LabelUpUi : MLabel {
    public string sortingLayerName;
    public int order=3;
    public int layer=3;
	// Use this for initialization
	void Start () {
        // Order and layer are applied once at start; later changes to the fields have no effect.
        GetComponent<MeshRenderer>().sortingOrder = order; //Установите это число выше или ниже других спрайтов для управления порядком
        GetComponent<MeshRenderer>().sortingLayerID = layer; //Установите это выше или нижн других слоев для управления порядком
        // The layer name is set after the layer ID, so it decides which sorting layer the mesh
        // ends up on.
        GetComponent<MeshRenderer>().sortingLayerName = sortingLayerName; //Установите это в имя слоя, чтобы разместить спрайт в определенном слое
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
