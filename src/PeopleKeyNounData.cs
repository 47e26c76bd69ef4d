/*
 * Extends KeyNounData with an optional tool string: the constructor passes the shared fields to
 * the base, and HaveTool reports whether that string is non-empty.
 */
using UnityEngine;

public class PeopleKeyNounData : KeyNounData {
	protected string tool;

	public PeopleKeyNounData(
		string catagoryID,
		string a_an_the, 
		string name,
		string plural,
		string imageFile,
		string colorString,
		string typeSize = "",
		string tool = ""
	) : base (catagoryID, a_an_the, name, plural, imageFile, colorString, typeSize) {
		this.tool = tool;
	}

	public string Tool {
		get { return this.tool; }
	}

	public bool HaveTool {
		get { return !this.tool.Equals(string.Empty); }
	}
}
