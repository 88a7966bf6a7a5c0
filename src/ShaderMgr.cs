/*
 * Declares an empty singleton class with no members of its own.
 */
using UnityEngine;

public class ShaderMgr : Singleton<ShaderMgr> {
}
