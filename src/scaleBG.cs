/*
 * Stretches this sprite to fill the main orthographic camera's view, scaling x and y separately.
 * Example: size 5 on 1920×1080 gives 10 by about 17.78 world units.
 */
using UnityEngine;

public class scaleBG : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        ScaleBackground();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ScaleBackground()
    {
        float sprite_width = GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        float sprite_height = GetComponent<SpriteRenderer>().sprite.bounds.size.y;

        float orto_height = Camera.main.orthographicSize * 2;
        float orto_width = orto_height / Screen.height * Screen.width;

        Vector3 reScale = transform.localScale;
        reScale.x = orto_width / sprite_width;
        reScale.y = orto_height / sprite_height;
        transform.localScale = reScale;
    }
}
