using System;

/// <summary>
/// Notes what a member stands for; only read by people.
/// </summary>
[AttributeUsage(AttributeTargets.All)]
public class CommentAttribute : Attribute
{
	public CommentAttribute(string comment)
	{
		Comment = comment;
	}

	public string Comment { get; private set; }
}
