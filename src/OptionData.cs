/*
 * Serializable singleton class exposing a single public GameOption field, _data.
 */
using System;
using UnityEngine;

[System.Serializable]
public class OptionData : Singleton<OptionData>
{
    public GameOption _data;
}
