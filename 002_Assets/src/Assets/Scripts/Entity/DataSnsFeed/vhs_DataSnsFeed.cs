/*
 * Holds one shared message identifier on the static root instance.
 */
using UnityEngine;

public class vhs_DataSnsFeed {
	
	public static readonly vhs_DataSnsFeed root = new vhs_DataSnsFeed();
	
	public string _messageId;
}
