/*
 * Shared math helpers: mapping an x/y vector to one of eight compass directions, shortening large
 * numbers into units of ten thousand, and paging arithmetic.
 */
using UnityEngine;
using PrireLin.Managers;

internal static class SimpleCalculator
{
    /// <summary>
    /// Sector limits for CalDirection: tan 30° is about 0.577 and tan 60° is about 1.732.
    /// </summary>
    private static float Tan30 = Mathf.Sqrt(3) /3;
    private static float Tan60 = Mathf.Sqrt(3);
    /// <summary>
    /// Z rotations for eight headings, stepping by -45 degrees from NORTH.
    /// </summary>
    public static Vector3 NORTH = new Vector3(0, 0, 0);
    public static Vector3 NORTHEAST = new Vector3(0, 0, -45);
    public static Vector3 EAST = new Vector3(0, 0, -90);
    public static Vector3 SOUTHEAST = new Vector3(0, 0, -135);
    public static Vector3 SOUTH = new Vector3(0, 0, -180);
    public static Vector3 SOUTHWEST = new Vector3(0, 0, -225);
    public static Vector3 WEST = new Vector3(0, 0, -270);
    public static Vector3 NORTHWEST = new Vector3(0, 0, -315);



    /// <summary>
    /// Splits the plane by the signs of x and y into four quadrants and hands each to the helper
    /// with its base direction, swapping arguments so the first one runs along that base. (1, 1)
    /// falls in the north quadrant with ratio 1, between the limits, and gives NORTHEAST; (0.2, 1)
    /// gives ratio 0.2 and stays NORTH. (0, 0) matches no quadrant and returns None.
    /// </summary>
    public static CommonDirection CalDirection(float x, float y)
    {
        CommonDirection result = CommonDirection.None;

        if (y > 0 && x >= 0)
        {
            //北方区
            result = CalDirection(y, x, CommonDirection.NORTH);
            return result;
        }
        else if (y <= 0 && x > 0)
        {
            //东方区
            result = CalDirection(x, y, CommonDirection.EAST);
            return result;
        }
        else if (y < 0 && x <= 0)
        {
            //南方区
            result = CalDirection(y, x, CommonDirection.SOUTH);
            return result;
        }
        else if (y >= 0 && x < 0)
        {
            //西方区
            result = CalDirection(x, y, CommonDirection.WEST);
            return result;
        }

        return result;
    }

    /// <summary>
    /// Here x runs along the base direction and y across it, so |y/x| is the tangent of the angle
    /// turned from the base toward the next direction. Under 30° keeps the base, 30° to 60° gives
    /// the next value, and over 60° skips two steps with wraparound: WEST (7) gives (7+1)%8+1 = 1,
    /// NORTH. A ratio exactly at either limit matches no branch and keeps the base.
    /// </summary>
    private static CommonDirection CalDirection(float x, float y, CommonDirection direction)
    {
        CommonDirection result = direction;
        if (x == 0 || y == 0)
        {
            result = direction;
        }
        else
        {
            float rat = System.Math.Abs(y / x);

            if (rat < Tan30)
            {
                result = direction;
            }
            else if (rat > Tan30 && rat < Tan60)
            {
                result = direction + 1;
            }
            else if (rat > Tan60)
            {
                result = (CommonDirection)(((int)direction + 1) % 8 + 1);
            }
        }

        return result;
    }

    /// <summary>
    /// Only values above 10000 are shortened; 10000 itself stays as is. 123456 with "f2" becomes
    /// "12.35" followed by the localized TENTHOUSAND text.
    /// </summary>
    public static string FormatNum_Tenthousand(int num, string fmt = "f2")
    {
        float finalNum = num;
        string result = num.ToString();
        if (num > System.Math.Pow(10, 4))
        {
            finalNum = finalNum / (float)System.Math.Pow(10, 4);
            result = finalNum.ToString(fmt) + OTManager.instance.GetOT("TENTHOUSAND");
        }

        return result;
    }

    /// <summary>
    /// Same as FormatNum_Tenthousand with no decimals: 123456 becomes "12" plus the suffix.
    /// </summary>
    public static string FormatNum_Tenthousand_NoPoint(int num)
    {
        float finalNum = num;
        string result = num.ToString();
        if (num > System.Math.Pow(10, 4))
        {
            finalNum = finalNum / (float)System.Math.Pow(10, 4);
            result = finalNum.ToString("f0") + OTManager.instance.GetOT("TENTHOUSAND");
        }

        return result;
    }
    /// <summary>
    /// 计算分页总页数
    /// </summary>
    /// <param name="total">数据总数</param>
    /// <param name="num">每页显示条数</param>
    /// <returns>总页数</returns>
    public static int CalMaxPage(int total, int num)
    {
        // Rounds up so a partial last page still counts: 25 items at 10 per page gives 3.
        return Mathf.CeilToInt((float)total / (float)num);
    }

    /// <summary>
    /// 计算页数据量
    /// </summary>
    /// <param name="page">页数</param>
    /// <param name="length">每页数量</param>
    /// <param name="total">总数据量</param>
    public static int WorkOutPageDataNum(int page, int length, int total)
    {
        // page is 1-based. The result is the full length unless page*length passes total, and then
        // it is the remainder: total 25, length 10, page 3 gives 30 > 25, so 5.
        int result = length;

        if (page * length > total) 
        {
            result = total % length;
        }

        return result;
    }

    /// <summary>
    /// CalDirection depends on this order: None is 0 and the eight directions run from 1 to 8, each
    /// 45 degrees after the one before.
    /// </summary>
    public enum CommonDirection
    {
        None = 0,
        NORTH = 1,
        NORTHEAST = 2,
        EAST = 3,
        SOUTHEAST = 4,
        SOUTH = 5,
        SOUTHWEST = 6,
        WEST = 7,
        NORTHWEST = 8
    }

}
