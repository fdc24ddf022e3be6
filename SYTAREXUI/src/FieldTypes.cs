/*
 * Lists the ways a cell draws its contents; Text is zero, so an unassigned FieldTypes value means
 * plain text.
 */
using System;
using System.Collections.Generic;

namespace SYTAREX.UI
{
    /// <summary>
    /// Defines how a cell will draw its contents. 
    /// </summary>
    /// <remarks><see cref="DateType"/> assumes a <see cref="DateTime"/> formatted textbox. <see cref="DateInt"/> assumes a <see cref="DateTime"/> formatted numeric-updown</remarks>
    public enum FieldTypes
    {
        Text,
        DateType,
        DateInt,
        List,
        Bool,
        Number,
        Memo,
        String,
        Float,
        Boolean
    }
}
