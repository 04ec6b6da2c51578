/*
 * Two static lookup tables describe the 24 states of a cube: each state is a key of two distinct
 * digits from 1 to 6, such as "1_2". One table gives each state's rotation, and the other gives
 * the state reached by a right or a left step. Every key in transitions is also a key in
 * positions, and so is every right and left value. A caller can therefore follow steps through
 * transitions and read the matching rotation from positions at each step.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only static tables live here, so all callers share the same dictionaries and can change them,
/// since the fields are public and not readonly.
/// </summary>
public class CubeTransitions {
    /// <summary>
    /// Each digit pairs with four others and never with one: 1 and 6, 2 and 5, 3 and 4 never share
    /// a key. That gives 6 × 4 = 24 keys, and a key outside them throws on indexer lookup.
    /// </summary>
    public static Dictionary<string, Quaternion> positions = new Dictionary<string, Quaternion>() {
        {"1_2", Quaternion.Euler(0, 0, 0)},
        {"1_3", Quaternion.Euler(0, 90, 0)},
        {"1_4", Quaternion.Euler(0, 270, 0)},
        {"1_5", Quaternion.Euler(0, 180, 0)},
        {"2_1", Quaternion.Euler(0, 180, -90)},
        {"2_3", Quaternion.Euler(0, 90, -90)},
        {"2_4", Quaternion.Euler(0, -90, -90)},
        {"2_6", Quaternion.Euler(0, 0, -90)},
        {"3_1", Quaternion.Euler(90, 0, 90)},
        {"3_2", Quaternion.Euler(90, 0, 0)},
        {"3_5", Quaternion.Euler(90, 0, 180)},
        {"3_6", Quaternion.Euler(90, 0, 270)},
        {"4_1", Quaternion.Euler(-90, 0, 90)},
        {"4_2", Quaternion.Euler(-90, 0, 0)},
        {"4_5", Quaternion.Euler(-90, 0, 180)},
        {"4_6", Quaternion.Euler(-90, 0, 270)},
        {"5_1", Quaternion.Euler(0, 0, 90)},
        {"5_3", Quaternion.Euler(0, 90, 90)},
        {"5_4", Quaternion.Euler(0, 270, 90)},
        {"5_6", Quaternion.Euler(0, 180, 90)},
        {"6_2", Quaternion.Euler(0, -180, 180)},
        {"6_3", Quaternion.Euler(0, -270, 180)},
        {"6_4", Quaternion.Euler(0, -90, 180)},
        {"6_5", Quaternion.Euler(0, 0, 180)}
    };

    /// <summary>
    /// A right step from "a_b" always leads to a key that starts with b, and its second digit is
    /// the one a never pairs with. For example, "1_2" goes right to "2_6". A left step keeps b as
    /// the second digit, so "1_2" goes left to "3_2". The two steps don't undo each other: "1_2"
    /// right gives "2_6", and "2_6" left gives "3_6".
    /// </summary>
    public static Dictionary<string, CubeTransition> transitions = new Dictionary<string, CubeTransition>() {
        {"1_2", new CubeTransition() {
            right = "2_6",
            left = "3_2"
        }},
        {"1_5", new CubeTransition() {
            right = "5_6",
            left = "4_5"
        }},
        {"1_3", new CubeTransition() {
            right = "3_6",
            left = "5_3"
        }},
        {"1_4", new CubeTransition() {
            right = "4_6",
            left = "2_4"
        }},
        {"2_1", new CubeTransition() {
            right = "1_5",
            left = "4_1"
        }},
        {"2_6", new CubeTransition() {
            right = "6_5",
            left = "3_6"
        }},
        {"2_3", new CubeTransition() {
            right = "3_5",
            left = "1_3"
        }},
        {"2_4", new CubeTransition() {
            right = "4_5",
            left = "6_4"
        }},
        {"3_1", new CubeTransition() {
            right = "1_4",
            left = "2_1"
        }},
        {"3_6", new CubeTransition() {
            right = "6_4",
            left = "5_6"
        }},
        {"3_2", new CubeTransition() {
            right = "2_4",
            left = "6_2"
        }},
        {"3_5", new CubeTransition() {
            right = "5_4",
            left = "1_5"
        }},
        {"4_1", new CubeTransition() {
            right = "1_3",
            left = "5_1"
        }},
        {"4_6", new CubeTransition() {
            right = "6_3",
            left = "2_6"
        }},
        {"4_2", new CubeTransition() {
            right = "2_3",
            left = "1_2"
        }},
        {"4_5", new CubeTransition() {
            right = "5_3",
            left = "6_5"
        }},
        {"5_1", new CubeTransition() {
            right = "1_2",
            left = "3_1"
        }},
        {"5_3", new CubeTransition() {
            right = "3_2",
            left = "6_3"
        }},
        {"5_4", new CubeTransition() {
            right = "4_2",
            left = "1_4"
        }},
        {"5_6", new CubeTransition() {
            right = "6_2",
            left = "4_6"
        }},
        {"6_2", new CubeTransition() {
            right = "2_1",
            left = "4_2"
        }},
        {"6_5", new CubeTransition() {
            right = "5_1",
            left = "3_5"
        }},
        {"6_3", new CubeTransition() {
            right = "3_1",
            left = "2_3"
        }},
        {"6_4", new CubeTransition() {
            right = "4_1",
            left = "5_4"
        }}
    };
}
