using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour 
{
    public Image currentImage;
    public Sprite[] loadingImages;
    
	// Use this for initialization
	void Start () 
    {
        // The integer overload excludes the upper bound, so loadingImages must hold at least one
        // sprite.
        int rand = Random.Range(0, loadingImages.Length);
        currentImage.sprite = loadingImages[rand];
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
