using UnityEngine;

/// <summary>
/// Animated projector.
/// Note: Must be placed on projector object.
/// </summary>
public class AnimatedProjector : MonoBehaviour
{
    //list up animated frame
    public Texture2D[] frames;

    public float fps = 30.0f;	//fps 30 is similar to 3ds max animation

    int frameIndex = 0;
    Projector projector = null;
	
    void Start()
    {
        projector = GetComponent<Projector>();
        NextFrame();
        // Interval is 1/fps seconds, about 0.033 at 30 fps; frames must not be empty.
        InvokeRepeating("NextFrame", 1 / fps, 1 / fps);
    }

    void NextFrame()
    {
        projector.material.SetTexture("_ShadowTex", frames[frameIndex]);
        // Wraps to 0; with 4 frames the index runs 0, 1, 2, 3, 0.
        frameIndex = ++frameIndex % frames.Length;
    }
}
