/*
 * Declares global enums, outside any namespace, for transform edits, UV and section layout, normal
 * sides, traffic crossings, update timing, movement state, path side, content type and mission
 * grade; none sets explicit values, so each starts at zero.
 */
using UnityEngine;

public enum TransformProperties { Position, Rotaition, Scale }


public enum TransformAdjustSpace
{
    World,
    Self,
    Local
}

/// <summary>
/// Implicit values run from Addition as zero to SetValue as three.
/// </summary>
public enum TransformAdjustCalculation
{
    Addition,
    multiply,
    Divide,
    SetValue
}

public enum UVRepeatDirection
{
    Horizontal,//横向重复
    Vertical,//纵向重复
    noRepeat
}

public enum PointDirectionType
{
    PointDirection,
    CaculateDirection,
    TangentDirection
}

public enum SectionHorizontalUvMode
{
    StretchingFill,
    FixLength,
    Custom
}

public enum SectionVerticalUvMode
{
    VerticsPostion,
    ControlPointPosition,
    VerticsAndControlPointPosition
}
public enum SectionHorizontalUvAlign
{
    Left,
    Middle,
    Right
}

/// <summary>
/// None is zero, so a default-initialized field of this type reads as None.
/// </summary>
public enum NormalDirection
{
    None,
    Front,
    Back,
    Both
}

public enum TrafficCrossPositionType
{
    None,//普通段
    ConnectorCross,//连接线路口
    InnerCross,//车道内路口，区间段
}

public enum TrafficCrossSearchOption
{
    AllCross,//所有的路口
    NearCross//排到里自己最近的路口
}

public enum SmoothFollowUpdateType
{
    Update,
    LateUpdate,
    FixedUpdate,
}

public enum State
{
    walk,
    run
}

public enum pathDirection
{
    left,
    right
}

public enum typeId
{
    movie,
    oil,
    newspaper,
    pisa,
    post,
    gift,
    backgoods,
    dahezi,
    food,
    garage,
    people,
    insurance
}

public enum MissionGrade
{
    low,
    medium,
    high
}
