/*
 * Turns a count of seconds into display strings, builds a random guest name, reads the current
 * Unix time and maps a duration to a gem count. Each time formatter splits the total into parts
 * with division and remainder, then picks which parts to print. No state is shared, so calls can
 * come in any order.
 */
using UnityEngine;
using System;

/// <summary>
/// utility class for generic helper function
/// </summary>
public static class Utils {

    /// <summary>
    /// Convert time in second to min : secs
    /// </summary>
    public static string CovertTime(int seconds, bool isStringFormat = false) {
        // Division truncates and minutes are not capped at 60, so 3725 gives 62 mins and 5 secs.
        int mins = seconds / 60;
        int secs = seconds % 60;
        string time = string.Empty;
        // In word form a zero part is left out and a trailing space remains, so 60 gives "1 MIN "
        // and 0 gives an empty string.
        if (isStringFormat) {
            if (mins == 1) {
                time += mins + " MIN ";
            } else if (mins > 1) {
                time += mins + " MINS ";
            }

            if (secs == 1) {
                time += secs + " SEC ";
            } else if (secs > 1) {
                time += secs + " SECS ";
            }
        } else {
            // Pads each part to two digits, e.g. 65 gives "01:05".
            time = string.Format("{0:00}:{1:00}", mins, secs);
        }
        return time;
    }

    public static string ConvertTimeToHMSStringFormat(int totalSeconds) {
        string time = string.Empty;
        int totalTimeSecs = totalSeconds;
        // The remainder after whole hours feeds minutes and seconds, e.g. 3725 leaves 125, giving
        // "01h 02m 05s".
        int seconds = totalTimeSecs % 3600;
        int hours = totalTimeSecs / 3600;
        int minutes = seconds / 60;
        int secs = seconds % 60;
        if (hours > 0) {
            time += string.Format("{0:00}h ", hours);
        }
        if (minutes > 0) {
            time += string.Format("{0:00}m ", minutes);
        }
        if (secs > 0) {
            time += string.Format("{0:00}s", secs);
        }
        return time;
    }


    public static string ConvertTimeToStringFormat(int totalSeconds) {
        string time = string.Empty;
        int totalTimeSecs = totalSeconds;
        int seconds = totalTimeSecs % 3600;
        int hours = totalTimeSecs / 3600;
        int minutes = seconds / 60;
        int secs = seconds % 60;
        // Up to 24 hours the h/m/s branch runs; above that only days show, e.g. 90000 seconds is
        // 25 hours, so "1 day".
        if (hours > 24) {
            int days = hours / 24;
            if (days > 60) {
                time = string.Format("more than a month");
            } else if (days > 30) {
                time = string.Format("1 month");
            } else if (days > 1) {
                time = string.Format("{0} days", days);
            } else if (days == 1) {
                time = string.Format("{0} day", days);
            }
        } else {
            if (hours > 0) {
                time += string.Format("{0:00}h ", hours);
            }
            if (minutes > 0) {
                time += string.Format("{0:00}m ", minutes);
            }
            if (secs > 0) {
                time += string.Format("{0:00}s", secs);
            }
        }
        return time;
    }

    public static string calculateTime(int totalSeconds) {
        string time = string.Empty;
        int totalTimeSecs = totalSeconds;
        int seconds = totalTimeSecs % 3600;
        int hours = totalTimeSecs / 3600;
        int minutes = seconds / 60;
        int secs = seconds % 60;

        // Only the largest nonzero unit is printed, and a zero total still reads "1 s ago".
        if (hours > 24) {
            int days = hours / 24;
            if (days > 60) {
                time = string.Format("more than a month ago");
            } else if (days > 30) {
                time = string.Format("1 month");
            } else if (days > 1) {
                time = string.Format("{0} d ago", days);
            } else if (days == 1) {
                time = string.Format("{0} d ago", days);
            }

        } else if (hours > 1) {
            time = string.Format("{0} h ago", hours);
        } else if (hours == 1) {
            time = string.Format("{0} h ago", hours);
        } else if (minutes > 1) {
            time = string.Format("{0} m ago", minutes);
        } else if (minutes == 1) {
            time = string.Format("{0} m ago", minutes);
        } else if (secs > 0) {
            time = string.Format("{0} s ago", secs);
        } else {
            time = string.Format("{0} s ago", 1);
        }
        return time;
    }

    public static string GetRandomGuestName() {
        // The integer Range excludes its maximum, so the suffix runs from 10000000 to 99999998.
        return "Guest_" + UnityEngine.Random.Range(10000000, 99999999);
    }

    public static int GetCurrentEpochTime() {
        // Whole seconds since the Unix epoch in UTC, cast to int.
        return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
    }

    public static int GetGemsCountAgainstTime(int timeInSecs) {
        // One gem per full ten minutes, and any positive time under ten minutes rounds up to one,
        // e.g. 300 gives 1 and 1250 gives 2, while zero gives 0.
        int gemsCount = timeInSecs / 600;
        if (gemsCount < 1 && timeInSecs > 0) {
            gemsCount = 1;
        }
        return gemsCount;
    }


}
