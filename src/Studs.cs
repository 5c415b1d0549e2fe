/*
 * Defines studs as snap ranges along a bay's length, typed as columns or accessories, and a
 * collection that keeps each stud and its anchor in two parallel lists. Adding and removing always
 * touch both lists together.
 */
using System.Collections.Generic;
using UnityEngine;

public enum EStudType
{
    Column,
    Accessory
}

public class Stud
{
    #region Construction
    /// <summary>
    /// A bare Stud defaults to Column, while the Studs add methods default to Accessory.
    /// </summary>
    public Stud(EStudType a_eStudType = EStudType.Column)
    {
        m_eStudType = a_eStudType;
    }
    #endregion

    #region Interface
    public EStudType StudType { get { return m_eStudType; } }
    public SnapAnchor Anchor { get { return m_oSnapAnchor; } }

    public static Stud CreateStud_LeftRight(float a_fLeft, float a_fRight, EStudType a_eStudType = EStudType.Column)
    {
        return new Stud(a_eStudType)
        {
            m_oSnapAnchor = SnapAnchor.CreateSnapAnchor_MinMax(a_fLeft, a_fRight),
        };
    }

    public static Stud CreateStud_Center(float a_fCenter, float a_fWidth, EStudType a_eStudType = EStudType.Column)
    {
        return new Stud(a_eStudType)
        {
            m_oSnapAnchor = SnapAnchor.CreateSnapAnchor_Center(a_fCenter, a_fWidth),
        };
    }
    #endregion

    #region Private
    private EStudType m_eStudType;
    private SnapAnchor m_oSnapAnchor;
    #endregion
}

public class Studs
{
    #region Construction
    /// <summary>
    /// The column half width is used as the whole width of each end stud. For example, left 0,
    /// right 4 and half width 0.2 give [0, 0.2] and [3.8, 4].
    /// </summary>
    public Studs(float a_fLeft, float a_fRight, float a_fColumnsHalfWidth)
    {
        AddStud_LeftRight(a_fLeft, a_fLeft + a_fColumnsHalfWidth, EStudType.Column);
        AddStud_LeftRight(a_fRight - a_fColumnsHalfWidth, a_fRight, EStudType.Column);
    }
    #endregion

    #region Interface
    public Stud AddStud_LeftRight(float a_fLeft, float a_fRight, EStudType a_eStudType = EStudType.Accessory)
    {
        Stud l_stud = Stud.CreateStud_LeftRight(a_fLeft, a_fRight, a_eStudType);
        AddStud(l_stud);

        return l_stud;
    }
    public Stud AddStud_Center(float a_fCenter, float a_fWidth, EStudType a_eStudType = EStudType.Accessory)
    {
        Stud l_stud = Stud.CreateStud_Center(a_fCenter, a_fWidth, a_eStudType);
        AddStud(l_stud);

        return l_stud;
    }
    /// <summary>
    /// Removes the stud and its anchor together, so the two lists stay parallel.
    /// </summary>
    public void RemoveStud(Stud a_rStud)
    {
        m_oStuds.Remove(a_rStud);
        m_oAnchors.Remove(a_rStud.Anchor);
    }
    public List<Stud> StudsList { get { return m_oStuds; } }
    public List<SnapAnchor> Anchors { get { return m_oAnchors; } }
    #endregion

    #region Private
    private void AddStud(Stud a_rStud)
    {
        m_oStuds.Add(a_rStud);
        m_oAnchors.Add(a_rStud.Anchor);
    }

    private List<Stud> m_oStuds = new List<Stud>();
    private List<SnapAnchor> m_oAnchors = new List<SnapAnchor>();
    #endregion
}
