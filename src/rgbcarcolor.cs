/*
 * Stores one colour channel per selected car in PlayerPrefs, loading the slider on enable and
 * saving on each change before colorselect reapplies it.
 */
using UnityEngine;

public class rgbcarcolor : MonoBehaviour {

	public GameObject colorSelect;

	public enum RGB{
		r,g,b
	}

	public RGB rgb;

	float colorvalue;

	int selectedCar;

	void OnEnable(){
		selectedCar = PlayerPrefs.GetInt("selectedcar");
		// For example, car 2 and channel r give the key "2rc"; a key that is not set yet loads as
		// 1.
		GetComponent<UISlider>().value = PlayerPrefs.GetFloat(selectedCar + "" + rgb.ToString() + "c", 1);    //load
	}

	void Update(){

	}

	public void onValueChange(){
		colorvalue = GetComponent<UISlider>().value;
		    PlayerPrefs.SetFloat(selectedCar + "" + rgb.ToString() + "c", colorvalue);    //save
		colorSelect.GetComponent<colorselect>().SetColor();
	}
}
