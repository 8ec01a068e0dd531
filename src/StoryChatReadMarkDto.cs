using UnityEngine;

/// <summary>
/// A read mark waiting to be put on a post of the story chat.
/// </summary>
public class StoryChatReadMarkDto
{
	public StoryChatPostDto ReadingPost { get; set; }
	public GameObject Parent { get; set; }
}
