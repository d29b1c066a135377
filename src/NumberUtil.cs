/*
 * Static maths helpers for degree and radian conversion, clamping, stepping an angle toward a
 * target along the shorter arc, and formatting seconds as a clock string. The angle helpers first
 * wrap both inputs into -180..180 with corverAngleBetween so that comparisons work across the
 * wrap-around.
 */
using UnityEngine;

public class NumberUtil {

    public static float angleToRadian(float angle) {
        return angle / 180.0f * Mathf.PI;
    }

    public static float radianToAngle(float radian) {
        return radian / Mathf.PI  * 180.0f;
    }


    /// <summary>
    /// Gives the direction from origin to target in radians, -PI..PI, and Atan2 handles dx = 0,
    /// e.g. a target straight above gives PI/2.
    /// </summary>
    public static float getRadianByATan(float targetX, float targetY,float originX,float originY) {
        float dx = targetX - originX;
        float dy = targetY - originY;
        return Mathf.Atan2(dy, dx);
    }

    public static float forceBetween(float origin, float min, float max) {
        if (origin < min) {
            return min;
        }
        if (origin > max) {
            return max;
        }
        return origin;
    }
    
    public static int forceBetween(int origin, int min, int max)
    {
        if (origin < min) {
            return min;
        }
        if (origin > max) {
            return max;
        }
        return origin;
    }
    

    /// <summary>
    /// Moves origin at most step degrees toward target along the shorter arc. Example with step 5,
    /// origin 170, target -170: distance is 340, target is not greater, origin - target &gt; 180,
    /// so origin rises to 175, crossing 180 the short way. The result can leave -180..180, e.g. 178
    /// + 5 = 183.
    /// </summary>
    public static float getCloseToTargetAngle(float origin,float target,float step) {
        origin = corverAngleBetween(origin, -180, 180);
        target = corverAngleBetween(target, -180, 180);
        float distance = Mathf.Abs(target - origin);
        // The second test snaps when the two angles are within step of each other across the ±180
        // seam, e.g. 179 and -179 with step 5.
        if (distance <= step || distance >= 360 - step ) {
            origin = target;
        } else if (target > origin) {
            if (target - origin > 180) {
                origin -= step;
            } else {
                origin += step;
            }
        } else if (origin - target > 180) {
            origin += step;
        } else {
            origin -= step;
        }
        return origin;
    }

    /// <summary>
    /// Smallest unsigned difference in degrees, 0..180, e.g. 170 and -170 give 340, which folds to
    /// 20.
    /// </summary>
    public static float distanceAngleBetween(float origin,float target) {
        origin = corverAngleBetween(origin, -180, 180);
        target = corverAngleBetween(target, -180, 180);
        float distance = Mathf.Abs(target - origin);
        if (distance > 180)
        {
            return 360 - distance;
        }
        return distance;
    
    }

    /// <summary>
    /// Shifts angle by whole turns of 360 until it is inside min..max, e.g. 400 in -180..180
    /// becomes 40. If the range is narrower than 360, the result can land outside it.
    /// </summary>
    public static float corverAngleBetween(float angle,float min,float max) {
        if (angle < min)
        {
            while (angle < min)
            {
                angle += 360;
            }
        }
        else if (angle > max)
        {
            while (angle > max) {
                angle -= 360;
            }
        }
        return angle;
    }

    public static float distanceVector2(Vector2 origin,Vector2 target) {
        return Vector2.Distance(origin, target);
    }

    public static float distanceVector3(Vector3 origin, Vector3 target)
    {
        return Vector3.Distance(origin, target);
    }

    /// <summary>
    /// Formats seconds as hh:mm:ss, or as mm:ss when enableHour is false, and then minutes are not
    /// capped at 59. Fractions are truncated and negatives get a leading minus, e.g. -3725.9 gives
    /// -01:02:05.
    /// </summary>
    public static string getTimeString(float seconds, bool enableHour = true) {

        bool isNeg = false;
        if (seconds < 0) {
            isNeg = true;
            seconds = -seconds;
        }

        int secondInt = (int)seconds;
        int hour = enableHour ? secondInt / 3600 : 0;
        int left = enableHour ? secondInt % 3600 : secondInt;

        int minute = left / 60;
        left = left % 60;

        int second = left;

        // Prefixing "00" and keeping the last two characters pads to two digits, and values of 100
        // or more keep only their last two digits.
        string hourStr = enableHour ? "00" + hour : string.Empty;
        string minuteStr = "00" + minute;
        string secondStr = "00" + second;

        string str = string.Empty;

        if (enableHour) {
            str = hourStr.Substring(hourStr.Length - 2, 2) + ":" +
                minuteStr.Substring(minuteStr.Length - 2, 2) + ":" +
                secondStr.Substring(secondStr.Length - 2, 2);
        } else {
            str = minuteStr.Substring(minuteStr.Length - 2, 2) + ":" +
                secondStr.Substring(secondStr.Length - 2, 2);
        }
        if (isNeg) {
            str = "-" + str;
        }
        return str;
    }

}
