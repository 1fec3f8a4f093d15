/*
 * References to one received-gift inbox panel's UI parts, plus the request object id and sender id
 * that the inbox builder stores on it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class RequestPanelScript : MonoBehaviour {
	public GameObject RequestPanel;
	public Image FacebookUserImage;
	public Text FacebookUserNameText;
	public Text FacebookUserItemText;
	public Button AcceptButton;
	public Image AcceptButtonImage;
	public Text AcceptButtonText;
	public string FacebookObjectId;

	public string FacebookUserId;
}
