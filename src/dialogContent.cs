/*
 * Data record for one dialog line: its text, timing and position.
 */
using UnityEngine;
public class dialogContent
{
    public string content;
    public float contentTime;
    public DialogPos diapos;
}
