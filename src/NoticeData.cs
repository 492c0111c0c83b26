/*
 * Holds one notice's title and content, both empty by default.
 */
using System;
using UnityEngine;

public class NoticeData
{
    public String m_title = string.Empty;
    public String m_content = string.Empty;
}
