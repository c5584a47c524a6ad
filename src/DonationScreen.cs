/*
 * Shows a donation amount chosen with a slider and returns to scene 0 on Escape or through
 * ExitDonationScene.
 */
using UnityEngine;



public class DonationScreen : MonoBehaviour {

	

	public UnityEngine.UI.Text str_amount;

	public UnityEngine.UI.Slider slider_amount;

	public string str_before_amount = "Amount: ";

	public string str_after_amount = " €";

	

	void Start () {

		

		// The label is built once here; later changes come through OnSliderChange.
		str_amount.text = str_before_amount + slider_amount.value.ToString() + str_after_amount;

	}

	

	

	void Update () {

		// Exit to menu

		if(Input.GetKeyDown(KeyCode.Escape)) {

			ExitDonationScene();

		}

	}

	

	public void OnSliderChange() {

		

		// Truncates to two decimals: 3.456 becomes 345, then 3.45.
		int num = (int) (slider_amount.value * 100);

		slider_amount.value = (float)num / 100;

		

		str_amount.text = str_before_amount + slider_amount.value.ToString() + str_after_amount;

	}

	

	public void ExitDonationScene() {

		

		Application.LoadLevel(0);

	}

}
