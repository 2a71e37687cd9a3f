/*
 * Makes a guest name from Guest and four random digits, Guest1000 to Guest9999.
 */
using UnityEngine;

public static class UsernameGenerator
{
    public static string GenerateGuest() => "Guest" + Random.Range(1000, 10000);
}
