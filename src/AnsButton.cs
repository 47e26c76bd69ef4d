/*
 * Shows one answer choice on a button, filling its picture and label from an answer object whose
 * runtime type depends on the AnswerButtonType passed to setData. Key images and location pictures
 * are loaded from Resources under GameManager path prefixes, while colour, location and quantity
 * answers put text on the inherited label. The stored answer and type stay readable through the
 * properties after the inherited click callback fires.
 */
using UnityEngine;

public class AnsButton : ClickButton {
    protected object ansData;

    protected AnswerButtonType type;
    //0表示key , 1表示 location , 2表示 color , 3表示 qty

    public object AnsData
    {
        get{return ansData;}
    }

    public AnswerButtonType Type
    {
        get{return type;}
    }

    /// <summary>
    /// The cast applied to ansData follows type: KeyNounData for KeyImage and Color,
    /// ImageLocationData for Location, and a boxed int for Qty; a mismatched object throws
    /// InvalidCastException.
    /// </summary>
    public virtual void setData(object ansData,AnswerButtonType type)
    {
        this.ansData = ansData;
        this.type = type;
        if(type == AnswerButtonType.KeyImage)
        {
            if(image2D != null)
            {
                string path = GameManager.PATH_KEY_NOUN+((KeyNounData)ansData).ImageFile;
                Sprite sprite = Resources.Load<Sprite>(path);
                // When the sprite is not found the widget keeps its previous picture and size.
                if(sprite != null)
                {
                    image2D.keepAspectRatio = UIWidget.AspectRatioSource.Free;
                    float imgH = sprite.texture.height;
                    float imgW = sprite.texture.width;

                    float wdigetOrgW = image2D.width;
                    float wdigetOrgH = image2D.height;
                    image2D.sprite2D = sprite;
                    // Height stays fixed and width follows the texture's aspect ratio, e.g. a
                    // 200x100 texture in an 80-high widget gives width 200*80/100 = 160.
                    image2D.height = (int) wdigetOrgH;
                    image2D.width = (int) ((imgW*wdigetOrgH) / imgH);
                }
            }
            if(lb_word != null)
            {
                lb_word.text = ((KeyNounData)ansData).Name;
            }
        }
        else if(type == AnswerButtonType.Color)
        {
            lb_word.text = ((KeyNounData)ansData).ColorString;
        }
        else if(type == AnswerButtonType.Location)
        {
            setLocationData((ImageLocationData)ansData);
            lb_word.text = ((ImageLocationData)ansData).Name;
        }
        else if(type == AnswerButtonType.Qty)
        {
            lb_word.text = ((int)AnsData).ToString();
        }
    }

    protected virtual void setLocationData(ImageLocationData imageLocation)
    {
        if(image2D != null)
        {
            string path = GameManager.PATH_LOCATION+imageLocation.ImageFile;
            Sprite sprite = Resources.Load<Sprite>(path);
            image2D.sprite2D = sprite;
        }
    }



    /// <summary>
    /// Maps 1 to 9 to its English word; any other value, including 0 and negatives, returns an
    /// empty string.
    /// </summary>
    protected string ones(int digit)
    {
        string str = string.Empty;
        switch (digit)
        {
        case 1:
            str = "One";
            break;
        case 2:
            str = "Two";
            break;
        case 3:
            str = "Three";
            break;
        case 4:
            str = "Four";
            break;
        case 5:
            str = "Five";
            break;
        case 6:
            str = "Six";
            break;
        case 7:
            str = "Seven";
            break;
        case 8:
            str = "Eight";
            break;
        case 9:
            str = "Nine";
            break;
        default:
            break;
        }

        return str;
    }
}
