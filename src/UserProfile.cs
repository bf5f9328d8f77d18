/*
 * Holds one player's id, names, age, score text and avatar as a value type, so every assignment
 * copies it.
 */
using UnityEngine;

public struct UserProfile {

    public string UserId { get; set; }
    public string Name { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public int Age { get; set; }

    public string Score { get; set; }

    public Sprite Avatar { get; set; }
}
