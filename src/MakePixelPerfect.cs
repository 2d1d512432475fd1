/*
 * On start, sets this object's UISprite, if it has one, to its pixel-perfect size.
 */
using UnityEngine;

public class MakePixelPerfect : MonoBehaviour {

	void Start ()
	{
	    UISprite sprite = gameObject.GetComponent<UISprite>();

	    if (sprite != null)
	    {
	        sprite.MakePixelPerfect();
        }

	}

}
