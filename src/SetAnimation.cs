/*
 * Tweens UI transforms with DOTween. A singleton set in Awake lets other scripts grow the first
 * four menu options to full scale, or scale a parent transform evenly, each over one second.
 */
using UnityEngine;
using DG.Tweening;

public class SetAnimation : MonoBehaviour
{
    public static SetAnimation instance;

    public Transform[] mainMenuoption;
    public Transform parentControl;

    void Start()
    {
    }
    void Awake()
    {
        instance = this;

    }

    public void MainOptionAnimation()
    {
        if (mainMenuoption.Length == 0)
        {
            return;
        }

        mainMenuoption[0].DOScale(new Vector3(1, 1, 1), 1.00f);
        mainMenuoption[1].DOScale(new Vector3(1, 1, 1), 1.00f);
        mainMenuoption[2].DOScale(new Vector3(1, 1, 1), 1.00f);
        mainMenuoption[3].DOScale(new Vector3(1, 1, 1), 1.00f);
    }

    public void ParentControllAnimation(float size)
    {
        // Each call starts a one-second tween toward size on all three axes; for example, 0.5
        // gives (0.5, 0.5, 0.5).
        parentControl.DOScale(new Vector3(size, size, size), 1.00f);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
