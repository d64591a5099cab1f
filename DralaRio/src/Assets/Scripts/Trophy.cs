/*
 * Plain data for one trophy; neither constructor sets image, and the default one fills in a
 * placeholder name and description.
 */
using UnityEngine;

public class Trophy
{
	public string 			name;
	public string 			description;
	public Texture2D 		image;

	public Trophy()
	{
		name 		= "Unnamed Trophy";
		description = "Description is empty.";
	}

	public Trophy(string name, string description)
	{
		this.name 		= name;
		this.description= description;
	}
}
