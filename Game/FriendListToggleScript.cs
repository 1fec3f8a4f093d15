/*
 * UI parts of one friend toggle and that friend's id, filled in when send lists are built.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class FriendListToggleScript : MonoBehaviour {
	public Toggle EnableToggle;
	public Image FriendImage;
	public Image Background;
	public Image Checkmark;
	public Text FriendNameText;

	public string FacebookID;
}
