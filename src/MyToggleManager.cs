/*
 * Styles a toggle's background sprite and label for its selected and unselected states according
 * to its layout type, through one lazily created shared instance. The sprite methods set a sprite
 * name and a fixed size. The label methods only assign a MyUILableManager label type, which
 * setLable there reads to pick font size, spacing and colours. NONE leaves the sprite or label
 * unchanged in every method.
 */
using UnityEngine;

public class MyToggleManager  {

    public enum ToggleType {
        NONE,
        Horizontal,
        Vertical,
    }

    private MyToggleManager() {
    }

    /// <summary>
    /// Created on first access and reused afterwards; the private constructor keeps this the only
    /// source of an instance.
    /// </summary>
    public static MyToggleManager Instance {
        get {
            if (instance == null)
            {
                instance = new MyToggleManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Horizontal's active sprite is 162x56, eight pixels taller than its 48-high inactive sprite.
    /// Vertical uses 210x62 in both states, so only its sprite name changes.
    /// </summary>
    public void initActiveSprite(ToggleType type, UISprite sprite)
    {
        switch (type) {
            case ToggleType.NONE:
                break;
            case ToggleType.Horizontal:
                sprite.spriteName = "JS_d_button";
                sprite.width = 162;
                sprite.height = 56;
                break;
            case ToggleType.Vertical:
                sprite.spriteName = "JR_button1";
                sprite.width = 210;
                sprite.height = 62;
                break;
        }

    }

    public void initDeactiveSprite(ToggleType type, UISprite sprite) {
        switch (type) {
            case ToggleType.NONE:
                break;
            case ToggleType.Horizontal:
                sprite.spriteName = "JS_d_button1";
                sprite.width = 162;
                sprite.height = 48;
                break;
            case ToggleType.Vertical:
                sprite.spriteName = "JR_button";
                sprite.width = 210;
                sprite.height = 62;
                break;
        }

    }

    /// <summary>
    /// Only the label type is chosen here; MyUILableManager.setLable turns it into fonts, spacing
    /// and colours.
    /// </summary>
    public void initActiveLable(ToggleType type, UILabel lable)
    {
        switch (type) {
            case ToggleType.NONE:
                break;
            case ToggleType.Horizontal:
                lable.myType = MyUILableManager.MyLableType.HorizontalToggleEnable;
                break;
            case ToggleType.Vertical:
                lable.myType = MyUILableManager.MyLableType.VerticalToggleEnable;
                break;
        }

    }

    public void initDeactiveLable(ToggleType type, UILabel lable) {
        switch (type) {
            case ToggleType.NONE:
                break;
            case ToggleType.Horizontal:
                // The enum member is spelled HorizontalToggleDiable and must be used as written.
                lable.myType = MyUILableManager.MyLableType.HorizontalToggleDiable;
                break;
            case ToggleType.Vertical:
                lable.myType = MyUILableManager.MyLableType.VerticalToggleDisable;
                break;
        }

    }


    private  static MyToggleManager instance = null;

}
