/*
 * Holds one location's ID, display name and image file, all fixed at construction and read through
 * getters.
 */
using UnityEngine;

/// <summary>
/// The data structure for location, margin can be null
/// </summary>

public class ImageLocationData
{

    protected string locationID;
    protected string name;
    protected string imageFile;

    public ImageLocationData(string locationID, string name, string imageFile)
    {
        this.locationID = locationID;
        this.name = name;
        this.imageFile = imageFile;
    }

    public string LocationID
    {
        get
        {
            return locationID;
        }
    }

    /// <summary>
    /// KeyNounData matches locations by this name, not by LocationID, when it builds a noun's
    /// location list.
    /// </summary>
    public string Name
    {
        get
        {
            return name;
        }
    }

    public string ImageFile
    {
        get
        {
            return imageFile;
        }
    }
}
