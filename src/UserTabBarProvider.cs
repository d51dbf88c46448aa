/*
 * Adds no members to TORVOROTabBarProvider, so it acts just as its base class.
 */
using UnityEngine;

public class UserTabBarProvider : TORVOROTabBarProvider {}
