/*
 * References to one send-gift inbox panel's UI parts, plus the request object id and friend id
 * that the inbox builder stores on it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class SendRequestedItemScript : MonoBehaviour{
	public GameObject SendRequestedItemPanel;
	public Image FacebookUserImage2;
	public Text FacebookUserNameText2;
	public Text FacebookUserItemText2;
	public Button SendButton;
	public Image SendButtonImage;
	public Text SendButtonText;
	public string FacebookObjectId2;

	public string FacebookUserId2;
}
