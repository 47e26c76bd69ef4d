/*
 * Extends the key noun record with two optional animal strings, what it eats and a body part, each
 * with a flag telling whether it is set.
 */
using UnityEngine;

/// <summary>
/// The dada structure for animal
/// </summary>

public class AnimalKeyNounData : KeyNounData
{
    // eat, margin be null
    protected string eat;

    protected string bodyPart;

    // margin be null
    public AnimalKeyNounData(string catagoryID, string a_an_the, string name, string plural, string imageFile, string colorString,
        string eat, string bodyPart) : base(catagoryID, a_an_the, name, plural, imageFile, colorString)
    {

        // The base constructor has already run here, so the location list is built before these
        // fields are set; size keeps its empty default.
        this.eat = eat;
        this.bodyPart = bodyPart;
    }

    public string Eat
    {
        get
        {
            return eat;
        }
    }

    public string BodyPart
    {
        get
        {
            return bodyPart;
        }
    }

    public bool HaveEat
    {
        get
        {
            // Null and empty both count as absent.
            return !string.IsNullOrEmpty(eat);
        }
    }

    public bool HaveBodyPart
    {
        get
        {
            return !string.IsNullOrEmpty(bodyPart);
        }
    }
}
