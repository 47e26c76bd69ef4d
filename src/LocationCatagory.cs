using UnityEngine;

/// <summary>
/// The data structure of relationship between object and location
/// </summary>

public class LocationCatagory 
{
    /// <summary>
    /// One row links a category to one location name. A category may appear in many rows, and names
    /// match only by exact text.
    /// </summary>
    protected string catagoryID;
    protected string locationName;

    public LocationCatagory(string catagoryID, string locationName)
    {
        this.catagoryID = catagoryID;
        this.locationName = locationName;
    }

    public string CatagoryID
    {
        get
        {
            return catagoryID;
        }
    }

    public string LocationName
    {
        get
        {
            return locationName;
        }
    }
}
