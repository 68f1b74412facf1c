/*
 * Restyles a UILabel from the type stored in its myType field, covering enabled and disabled
 * labels for the two button colours and the two toggle layouts. setLable picks per-type font size,
 * outline colour, text colour and letter spacing, then hands them to setLableProperty, which
 * treats white and zero as values that leave a feature off or unchanged. For horizontal toggles,
 * size and spacing come from getLableSpical, which measures the text with getStringLength so that
 * short captions get wider spacing. One lazily created shared instance serves all callers.
 */
using UnityEngine;

public class MyUILableManager {

    /// <summary>
    /// Values assigned by MyToggleManager and read by setLable; HorizontalToggleDiable is spelled
    /// as it stands.
    /// </summary>
    public enum MyLableType
    {
        None,
        BlueButtonEnable,
        BlueButtonDisable,
        YellowButtonEnable,
        YellowButtonDisable,
        HorizontalToggleEnable,
        HorizontalToggleDiable,
        VerticalToggleEnable,
        VerticalToggleDisable,
    }


    private MyUILableManager() {

    }

    public static MyUILableManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MyUILableManager();
            }
            return instance;
        }

    }

    /// <summary>
    /// A null label is ignored, and None or any type without a case leaves the label untouched.
    /// </summary>
    public void setLable(UILabel lable) {

        if (lable != null)
        {
            // Starting value only: every case either passes a literal size or overwrites this
            // through getLableSpical's out parameter.
            int fontSize = 24;
            //字体  颜色    线条        
            switch (lable.myType)
            {
                case MyLableType.None:  //没有指定lable的类型
                    break;
                case MyLableType.BlueButtonEnable: //蓝色按钮,可用
                    // Button labels all use size 28 with a one-pixel outline, and both disabled
                    // types share colorL1 and colorL. Passing white for both gradient ends turns
                    // the gradient off in setLableProperty.
                    setLableProperty(lable, Color.white, Color.white, 28, ColorConst.colorJ1, new Vector2(1,1), ColorConst.colorJ);
                    lable.overflowMethod = UILabel.Overflow.ResizeFreely;
                    break;
                case MyLableType.BlueButtonDisable://蓝色按钮,不可用
                    setLableProperty(lable, Color.white, Color.white, 28, ColorConst.colorL1, new Vector2(1, 1), ColorConst.colorL);
                    lable.overflowMethod = UILabel.Overflow.ResizeFreely;
                    break;
                case MyLableType.YellowButtonEnable: //黄色按钮,可用
                    setLableProperty(lable, Color.white, Color.white, 28, ColorConst.colorI1, new Vector2(1, 1), ColorConst.colorI);
                    lable.overflowMethod = UILabel.Overflow.ResizeFreely;
                    break;
                case MyLableType.YellowButtonDisable://黄色按钮,不可用
                    setLableProperty(lable, Color.white, Color.white, 28, ColorConst.colorL1, new Vector2(1, 1), ColorConst.colorL);
                    lable.overflowMethod = UILabel.Overflow.ResizeFreely;
                    break;
                case MyLableType.HorizontalToggleEnable://横行 toggle
                    fontSize = 24;
                    // Measures the text before the Trim below, so leading or trailing spaces count
                    // toward the length. spacingX declared here is reused by the next case because
                    // C# switch sections share one scope.
                    int spacingX =  getLableSpical(lable, out fontSize);
                    lable.text = lable.text.Trim();
                    setLableProperty(lable, Color.white, Color.white, fontSize, ColorConst.colorN1, new Vector2(1, 1), ColorConst.colorN, spacingX);
                    lable.overflowMethod = UILabel.Overflow.ResizeFreely;
                    break;
                case MyLableType.HorizontalToggleDiable:    //横行,不可用
                    fontSize = 24;
                    spacingX =  getLableSpical(lable, out fontSize);
                    lable.text = lable.text.Trim();
                    setLableProperty(lable, Color.white, Color.white, fontSize, ColorConst.colorM1, new Vector2(1, 1), ColorConst.colorM, spacingX);
                    lable.overflowMethod = UILabel.Overflow.ResizeFreely;
                    break;
                case MyLableType.VerticalToggleEnable:
                    lable.text = lable.text.Trim();
                    // Vertical toggles use a fixed size 26 and spacing 2, whatever the text
                    // length.
                    setLableProperty(lable, Color.white, Color.white, 26, ColorConst.colorG1, new Vector2(1, 1), ColorConst.colorG,2);
                    lable.overflowMethod = UILabel.Overflow.ResizeFreely;
                    break;
                case MyLableType.VerticalToggleDisable:
                    lable.text = lable.text.Trim();
                    setLableProperty(lable, Color.white, Color.white, 26, ColorConst.colorH1, new Vector2(1, 1), ColorConst.colorH,2);
                    lable.overflowMethod = UILabel.Overflow.ResizeFreely;
                    break;
            }

        }

    }

    /// <summary>
    /// White is the off value for both gradient colours and the outline colour, and zero means keep
    /// the label's current spacing or font size. The text colour is always written.
    /// </summary>
    private void setLableProperty( UILabel lable, Color gadientTop, Color gadientBottom, int fontSize, Color outline, Vector2 effectDistance, Color lableColor, int spacingX = 0)
    {

        lable.keepCrispWhenShrunk = UILabel.Crispness.Never;
        //如果指定了gradientTop和gradientBottom,而且不是Color.white,那么打开渐变
        if (gadientTop != Color.white && gadientBottom != Color.white)
        {
            lable.applyGradient = true;
            lable.gradientTop = gadientTop;
            lable.gradientBottom = gadientBottom;
        }
        else
        {
            lable.applyGradient = false;
        }

        //如果指定了颜色,那么打开outline
        if (outline != Color.white)
        {
            lable.effectStyle = UILabel.Effect.Outline;
            lable.effectColor = outline;
            lable.effectDistance = effectDistance;
        }
        else
        {
            lable.effectStyle = UILabel.Effect.None;
        }

        if (spacingX != 0)
        {
            lable.spacingX = spacingX;
        }
        lable.color = lableColor;       //设置字体颜色

        if (fontSize != 0)              //如果指定了字体的大小,那么就改变字体大小
        {
            lable.fontSize = fontSize;
        }

    
    }

    /// <summary>
    /// 根据文字长度获取横行 toggle 的字间距和字体大小
    /// </summary>
    private int getLableSpical(UILabel lable, out int fontSize)
    {
        int spaceX = 0;
        if (lable != null)
        {
            if (string.IsNullOrEmpty(lable.text))
            {
                spaceX = lable.spacingX;
            }

            int length = 0;
            switch (lable.myType)
            {
                case MyUILableManager.MyLableType.HorizontalToggleEnable:
                    // Empty text measures 0 and takes the under-three branch, so it gets spacing
                    // 6.
                    length = getStringLength(lable.text);
                    if (length > 3)
                    {
                        fontSize = 22;
                        spaceX = 1;
                    }
                    else if (length == 3) {
                        fontSize = 24;
                        spaceX = 1;
                    }
                    else
                    {
                        fontSize = 24;
                        spaceX = 6;
                    }
                    break;
                case MyUILableManager.MyLableType.HorizontalToggleDiable:
                    length = getStringLength(lable.text);
                    if (length > 3)
                    {
                        fontSize = 22;
                        spaceX = 1;
                    }
                    else  if (length == 3) {
                        fontSize = 22;
                        spaceX = 1;
                    }
                    else
                    {
                        fontSize = 22;
                        spaceX = 6;
                    }
                    break;
                // Other types return the label's current spacing and font size unchanged.
                default:
                    spaceX = lable.spacingX;
                    fontSize = lable.fontSize;
                    break;
            }
        }
        else
        {
            // A null label yields size 12 and spacing 0.
            fontSize = 12;
        }
        return  spaceX;

    }
    /// <summary>
    /// 获取一个String的长度
    /// </summary>
    public int getStringLength(string abc)
    {
        // Null and empty strings both count as zero.
        if (string.IsNullOrEmpty(abc))
        {
            return 0;
        }

        int jj = 0;
        // Length counts UTF-16 code units, so each Chinese character counts as one and a character
        // outside the Basic Multilingual Plane counts as two.
        jj = abc.Length;
          
        return jj;
    }

    private static MyUILableManager instance = null;

}
