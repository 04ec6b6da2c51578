/*
 * Exposes a static RequestReview method, callable without an instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class NativeReviewRequest {

    public static void RequestReview () {
    }

}
