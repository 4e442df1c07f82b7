/*
 * Flash effect on a UI Image. Show scales it to one while fading the image to clear, then Anim2
 * snaps the scale to zero and restores the colour saved in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class LevelEffects : MonoBehaviour {
	
	public Color oldColor;

    public LevelEffects()
    { 
    
    }

	  // Use this for initialization
	public void Awake () {
		oldColor= this.GetComponent<Image>().color;
		
		}
	
	[ContextMenu("Show")]
	 public void Show(){
		 this.transform.DOScale(Vector3.one,0.3f);
		 // The 0.1 delay plus the 0.2 fade ends with the 0.3 scale, so Anim2 runs as both finish.
		 this.GetComponent<Image>().DOColor(Color.clear,0.2f).SetDelay(0.1f).OnComplete(Anim2);
		
		 }

  [ContextMenu("Anim2")]
  public void Anim2(){
      this.transform.DOScale(Vector3.zero,0f);
      this.GetComponent<Image>().DOColor(oldColor,0f);
      }
	
	
}
