/*
 * Holds one key noun's category, article, singular and plural names, image file and optional color
 * and size, and gathers the locations tied to its category at construction. The constructor scans
 * the category-to-location mappings for entries with this noun's category ID, then adds each image
 * location whose name equals that entry's location name. Derived classes get this lookup through
 * their base call. The Have properties tell whether an optional value is present.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The data structure for keynoun
/// </summary>

public class KeyNounData
{
    protected string catagoryID;
    protected string a_an_the;
    protected string name;
    protected string plural;
    protected string imageFile;

    // color can be null
    protected string colorString;

    // size can be null 
    protected string size;

    //The objects always occurred with the object (natureal world to human created things)
    protected List<ImageLocationData> locationList;

    /// <summary>
    /// When size is omitted it is empty, which HaveSize reports as absent.
    /// </summary>
    public KeyNounData(string catagoryID, string a_an_the, string name, string plural, string imageFile, string colorString, string size = "")
    {
        this.catagoryID = catagoryID;
        this.a_an_the = a_an_the;
        this.name = name;
        this.plural = plural;
        this.imageFile = imageFile;
        this.colorString = colorString;
        this.size = size;

        // The list is created before the loop, so it stays empty rather than null when no mapping
        // matches.
        locationList = new List<ImageLocationData>();

        // create lists
        foreach (LocationCatagory lc in DataMapping.LocationCatagoryMapping)
        {
            // CatagoryID reads the field assigned above, so those assignments must stay before
            // this loop.
            if (lc.CatagoryID == CatagoryID)
            {
                string locationName = lc.LocationName;

                foreach (ImageLocationData ild in DataMapping.ImageLocationMapping)
                {
                    // Every image entry with a matching name is added, and two mappings naming the
                    // same location add that entry twice.
                    if (ild.Name == locationName)
                    {
                        locationList.Add(ild);
                    }
                }
            }
        }
    }

    public string CatagoryID
    {
        get
        {
            return catagoryID;
        }
    }

    public string A_An_The
    {
        get
        {
            return a_an_the;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
    }

    public string Plural
    {
        get
        {
            return plural;
        }
    }

    public string ImageFile
    {
        get
        {
            return imageFile;
        }
    }

    public string ColorString
    {
        get
        {
            return colorString;
        }
    }

    public bool HaveColor
    {
        get
        {
            return !string.IsNullOrEmpty(colorString);
        }
    }

    public bool HaveLocationImage
    {
        get
        {
            // The constructor always creates the list, so only the count decides the result.
            return (locationList != null) && (locationList.Count > 0);
        }
    }

    public bool HaveSize
    {
        get
        {
            return !string.IsNullOrEmpty(size);
        }
    }

    public string Size
    {
        get
        {
            return size;
        }
    }

    public List<ImageLocationData> LocationList
    {
        get
        {
            // Returns the stored list itself, so changes made by callers show up here.
            return locationList;
        }
    }
}
