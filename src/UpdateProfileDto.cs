/*
 * Holds a birth date as three integers: year, month and day.
 */
using System;

using LANNEZO.Core;

public class UpdateProfileDto
{
	public Int32 BirthYear { get; set; }
    public Int32 BirthMonth { get; set; }
    public Int32 BirthDay { get; set; }
}
