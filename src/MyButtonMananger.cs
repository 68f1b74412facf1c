/*
 * Maps button colour types to sprite names and sprite drawing modes, served from one lazily
 * created shared instance. initButton writes the names straight onto a UIButton. enableSpriteName
 * and disableSpriteName return the same normal and disabled names for callers that set sprites
 * themselves, so the three switches must stay in step. Types without a case fall back to the
 * caller's default name.
 */
using UnityEngine;

public class MyButtonMananger {

    /// <summary>
    /// Only Blue and Yellow have cases in the methods below; every other value takes the
    /// default-name path.
    /// </summary>
    public enum MyButtonType {
        None,
        Blue,
        Yellow,
        Orange, typeGreenButton, typeOrangeePinkButton // no sprites of their own: they keep the button's sprites
    }


    private MyButtonMananger() {
    }

    public static MyButtonMananger Instance {
        get {
            // Created on first access and reused afterwards; the private constructor leaves this
            // as the only way to get an instance.
            if (instance == null)
            {
                instance = new MyButtonMananger();
            }
            return instance;
        }

    }

    /// <summary>
    /// Blue and Yellow sprites switch to sliced drawing; any other type leaves sprite.type as it
    /// was.
    /// </summary>
    public void initSpriteType(UIButton button, UISprite sprite ) {
        switch (button.myType) {
            case MyButtonType.Blue:
            case MyButtonType.Yellow:
                sprite.type = UIBasicSprite.Type.Sliced;
                break;
        }
    }

    /// <summary>
    /// For Blue and Yellow, the hover and pressed states reuse the normal sprite and only the
    /// disabled state differs.
    /// </summary>
    public void initButton(UIButton button, string defaultName = "") {
        string spriteName = defaultName;
        switch (button.myType) {
            case MyButtonType.None:
                break;
            //蓝色按钮
            case MyButtonType.Blue:
                button.normalSprite = "JS_blue_button";
                button.hoverSprite = "JS_blue_button";
                button.disabledSprite = "JS_blue_1button";
                button.pressedSprite = "JS_blue_button";
                spriteName = "JS_blue_button";
                break;
            //黄色按钮
            case MyButtonType.Yellow:
                button.normalSprite = "JJ_red_button";
                button.hoverSprite = "JJ_red_button";
                button.disabledSprite = "JS_blue_1button";
                button.pressedSprite = "JJ_red_button";
                spriteName = "JJ_red_button";
                break;
        }
        // For Blue and Yellow this rewrites the value just set. For None and the unlisted types it
        // replaces normalSprite with defaultName, an empty string unless the caller passes one,
        // and leaves the other three state sprites untouched.
        button.normalSprite = spriteName;
    }


    /// <summary>
    /// Returns the normal-state name initButton would assign; unmatched types return defaultName,
    /// null by default.
    /// </summary>
    public string enableSpriteName(MyButtonType type, string defaultName = null)
    {
        string spriteName = defaultName;
        switch (type) {
            case MyButtonType.None:     //如果没有指定按钮类型,那么 返回defaultName
                break;
            //蓝色按钮
            case MyButtonType.Blue:
                spriteName = "JS_blue_button";
                break;
            //黄色按钮
            case MyButtonType.Yellow:
                spriteName = "JJ_red_button";
                break;
        }
        return spriteName;
    }

    /// <summary>
    /// Returns initButton's disabled-state name, which Blue and Yellow share; unmatched types
    /// return defaultName.
    /// </summary>
    public string disableSpriteName(MyButtonType type, string defaultName = null)
    {
        string spriteName = defaultName;
        switch (type) {
            case MyButtonType.None:    //如果没有指定按钮类型,那么 返回defaultName
                break;
            //蓝色按钮
            case MyButtonType.Blue:
                spriteName = "JS_blue_1button";
                break;
            //黄色按钮
            case MyButtonType.Yellow:
                spriteName = "JS_blue_1button";
                break;
        }
        return spriteName;
    }

    private static MyButtonMananger instance = null;
}
