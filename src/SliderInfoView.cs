/*
 * Label that follows a slider's thumb and shows its value mapped into startValue..endValue, with
 * perInfo appended. Start reads the slider and its collider width from the parent object.
 */
using UnityEngine;


public class SliderInfoView : MonoBehaviour
{

    public UILabel txtInfo;

    public int startValue=0;
    public int endValue = 100;
    public string perInfo = "%";
    

    private float SliderWidth;
    private UISlider Slider;

    private int Index = 0;

    void Start()
    {
        this.SliderWidth = gameObject.transform.parent.GetComponent<BoxCollider>().size.x;
        this.Slider = gameObject.transform.parent.GetComponent<UISlider>();
        UpdatePosition();
        
    }
	
    void Update()
    {
        Index--;
    }

    public void OnSliderValueChange()
    {
        this.active = true;
        if (this.Slider != null)
        {
            UpdatePosition();
        }
    }

    void UpdatePosition() {
        // Index is set to 30 on each update, counts down by one per frame and is set to -1 on
        // disable.
        Index = 30;
        // With start 0, end 100 and a slider value of 0.37, the label reads "37%". The int cast
        // truncates.
        this.txtInfo.text = ((int)((startValue + this.Slider.value * (this.endValue- startValue)))).ToString() + this.perInfo;
        // Keeps the current y and sets x to the thumb's x minus 32.
        this.transform.localPosition = Vector3.up * this.transform.localPosition.y + Vector3.left * (-this.Slider.thumb.localPosition.x + 32);
    }

    void OnDisable()
    {
        this.Index = -1;
    }
}
