// Stand-in of NGUI's UIButtonMessage: on a click it sends its function name to its target (itself when none is set).
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled) return;
		UIButton button = GetComponent<UIButton>();
		if (button != null && !button.isEnabled) return;
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = target != null ? target : gameObject;
		receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
