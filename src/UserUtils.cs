/*
 * Turns a JSON string into a User, and builds a sample User from a fixed JSON literal.
 */
using UnityEngine;

public class UserUtils
{
	public UserUtils () { }

	public static User parseUser (string json)
	{
		// Null or empty input returns null without calling JsonUtility.
		if (string.IsNullOrEmpty (json)) {
			return null;
		}
		return JsonUtility.FromJson<User>(json);
	}

	public static User GetTestUser ()
	{
		// Keys in this literal that have no matching User field are skipped by JsonUtility.
		string user = "{\"accessToken\":\"YOUR_ACCESS_TOKEN\",\"authCode\":\"YOUR_AUTH_CODE\",\"authType\":1,\"displayName\":\"Test Player\",\"email\":\"test.player@mail.example\",\"firstName\":\"Test\",\"gender\":-1,\"isValid\":true,\"lastName\":\"Player\",\"profilePhoto\":\"https://graph.facebook.com/100000000000000/picture?type\\u003dlarge\",\"userId\":\"100000000000000\",\"username\":\"Test Player\"}";
		return parseUser (user);
	}
}
