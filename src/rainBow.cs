using UnityEngine;

public class rainBow : MonoBehaviour
{
    SpriteRenderer sprite;
    // Start is called before the first frame update
    void Start()
    {
        sprite=GetComponent<SpriteRenderer>();
    }

    private void LateUpdate()
    {
        // Scrolls vertically by one texture height per second of game time.
        sprite.material.mainTextureOffset=new Vector2(0,Time.time);
    }
}
