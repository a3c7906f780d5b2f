/*
 * Holds account data filled in by JsonUtility. Each public field takes the JSON key of the same
 * name, and missing keys leave the defaults.
 */
using System;
using UnityEngine;

[Serializable]
public class User
{
	public int authType;
	public string userId;
	public string username;
	public string displayName;
	public string firstName;
	public string middleName;
	public string lastName;
	public string email;
	public string birthday;
	public int gender;
	public string profileLink;
	public string profilePhoto;
	public string authCode;

	public bool isValid;
}
