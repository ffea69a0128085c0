/*
 * Awake sets dev_release once today reaches the configured release_date.
 */
using UnityEngine;

public class read_date : MonoBehaviour
{
	public static bool dev_release;
	public string release_date;

	void Awake () {
		dev_release = System.DateTime.Today >= System.DateTime.Parse (release_date);
	}
}
