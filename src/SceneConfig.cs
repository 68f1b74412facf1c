/*
 * Lists scene identifiers with explicit values 0 through 7, so reordering the members does not
 * change their numbers.
 */
using UnityEngine;

public class SceneConfig
{
    public enum SceneName
    {
        //完整场景名字
        AccountLogin = 0,

        //账号登陆阶段创建单独的场景，
        Login = 1,
        Town = 2,
        Map = 3,
        BackPack =4,
        Skill=5,
        MapNavigate = 6,//地图寻路场景
        Party = 7,
    };
}
