/*
 * Keeps a label 0.6 units plus 0.15 per character to the right of its parent, so a 10-character
 * text sits at parent x + 2.1. The position is rewritten only when the text length changes.
 */
using UnityEngine;

public class LabelResize : MonoBehaviour {
    private int size;
	// Use this for initialization
	void Start () {
          // size starts at 0, so an empty text leaves the position untouched here.
          if(size != GetComponent<MLabel>().text.Length){
            size = GetComponent<MLabel>().text.Length;
            var tmpPos = transform.position;
            tmpPos.x = 0.15f*size + transform.parent.position.x +0.6f;
            transform.position = tmpPos;
          }
	}
	
	// Update is called once per frame
	void Update () {
        var tmpPos = transform.position;
        tmpPos.x = 0.15f*size + transform.parent.position.x +0.6f;
          if(size != GetComponent<MLabel>().text.Length){
            size = GetComponent<MLabel>().text.Length;
            tmpPos.x = 0.15f*size + transform.parent.position.x +0.6f;
            transform.position = tmpPos;
          }
	}
}
