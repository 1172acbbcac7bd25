/*
 * Shows UserData.Money10Progress on a 0-100 slider and as a percentage label, refreshed each time
 * the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Money10 : MonoBehaviour {
	public Slider slider;

	void Awake() {
		slider.maxValue = 100;
	}

	void Start() { }

	void OnEnable() {
		UpdateSlider();
	}

	void Update() { }

	public void UpdateSlider() {
		slider.value = UserData.Money10Progress;
		transform.Find("Progress").GetComponent<Text>().text = UserData.Money10Progress + "%";
	}
}
