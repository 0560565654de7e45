/*
 * Estimates how many days ago a file with a given numeric ID was uploaded. It does this by linear
 * interpolation over a shared table of anchor points, each an ID paired with a known date. One of
 * three Init methods fills the static AgeGraph list with hard-coded anchors and turns each date
 * into an age against the clock at that moment. GetFileAgeById then clamps or interpolates between
 * the two anchors around an ID, and GetFileDateById turns that age back into a date. BuildAgeGraph
 * works the other way: it scans a Database for one agency, keeps the highest ID per upload day,
 * and writes matching Add lines to a text file. An Init has to run before any lookup, and each
 * Init discards the table loaded before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace CyteVia
{
    /// <summary>
    /// The one field and every method declared directly in IdUtils are static, so all of them work
    /// on the same AgeGraph list. Whichever Init ran last decides the answer every later lookup
    /// gives, for every caller in the process.
    /// </summary>
    class IdUtils
    {
        /// <summary>
        /// The active anchor table. GetFileAgeById reads it by index and needs at least two rows in
        /// strictly ascending ID order; the Init methods list their rows that way, and
        /// BuildAgeGraph emits rows in that order too. Ages are fixed when an Init runs. If the
        /// program keeps running past midnight, every stored age lags the clock by a day.
        /// GetFileDateById then returns dates shifted later by the same amount until an Init is
        /// called again.
        /// </summary>
        public static List<IdAgePair> AgeGraph = new List<IdAgePair>();

        /// <summary>
        /// One anchor of the table. The date is not kept, only its distance in whole days from the
        /// clock at construction time, because the interpolation works in ages, not dates.
        /// </summary>
        public class IdAgePair
        {
            /// <summary>
            /// Declared long because several anchors, such as 3603975763 and 2520033169, exceed
            /// int.MaxValue (2147483647). C# types those literals as uint, and they widen to long
            /// at the constructor call without loss.
            /// </summary>
            public long Id;
            /// <summary>
            /// Whole days between construction time and the upload date. It is larger for older
            /// anchors, so in an ascending-ID table the ages fall as the row index rises, and
            /// interpolated age changes come out negative. A date a full day or more after the
            /// clock gives a negative age.
            /// </summary>
            public int Age;

            /// <summary>
            /// Converts the date to an age once, here, and never again. TimeSpan.Days keeps only
            /// the whole-day part and drops the fraction instead of rounding. Example: a clock 3
            /// days and 15 hours after UploadDate gives Age 3, not 4.
            /// </summary>
            public IdAgePair(long InId, DateTime UploadDate)
            {
                Id = InId;
                // DateTime.Now is read separately for each pair. Every anchor date in the tables
                // is built with new DateTime(y, m, d) and so sits at midnight. All pairs built on
                // the same local day therefore share the same fractional day, and the difference
                // of two ages equals the exact calendar-day distance between their dates. For
                // example, rows for 2012-8-1 and 2015-5-23 differ by 1025 at any time of that day.
                Age = DateTime.Now.Subtract(UploadDate).Days;
            }
        };

        /// <summary>
        /// Loads one of two tables into AgeGraph: the short one when bPhoto is false, the long one
        /// otherwise. The earlier contents are dropped first. Calling it again switches tables, or
        /// refreshes all ages against the current clock when called with the same flag.
        /// </summary>
        public static void InitShutterAgeGraph(bool bPhoto)
        {
            // Clear empties the same list object instead of making a new one. Without it, the rows
            // of an earlier table would stay in front of the new ones, and the lookup's scan would
            // meet IDs out of ascending order and bracket the wrong pair.
            AgeGraph.Clear();

            // The false branch holds eleven anchors whose IDs jump by large factors between
            // neighbours. Estimates from it come from a few long straight-line stretches rather
            // than from closely spaced rows.
            if (bPhoto == false)
            {
                // Lowest anchor of this branch. Any ID below 757999 is clamped and gets the age of
                // this row unchanged; nothing is extrapolated beyond it.
                AgeGraph.Add(new IdAgePair(757999, new DateTime(2010, 5, 25)));

                // Between the row above and this one, the lookup is a single straight line over
                // 19253556 IDs and 2320 days. Example: ID 10384777 lies exactly halfway, so Perc
                // is 0.5 and 0.5 times -2320 is -1160. The age is that of the 757999 row minus
                // 1160, which is 1160 days after that anchor when the lookup runs on the day of
                // the Init.
                AgeGraph.Add(new IdAgePair(20011555, new DateTime(2016, 9, 30)));
                AgeGraph.Add(new IdAgePair(20550325, new DateTime(2016, 10, 21)));
                AgeGraph.Add(new IdAgePair(23058430, new DateTime(2017, 1, 13)));
                AgeGraph.Add(new IdAgePair(23339947, new DateTime(2017, 1, 23)));
                AgeGraph.Add(new IdAgePair(23509849, new DateTime(2017, 1, 29)));
                AgeGraph.Add(new IdAgePair(23730784, new DateTime(2017, 2, 5)));
                AgeGraph.Add(new IdAgePair(26745478, new DateTime(2017, 5, 12)));
                AgeGraph.Add(new IdAgePair(26779264, new DateTime(2017, 5, 14)));
                // Last anchor before the largest jump in this branch. IDs from 29301775 up to
                // 3603975763 are spread evenly over the days between this row and the next, so one
                // estimated day there covers several million IDs.
                AgeGraph.Add(new IdAgePair(29301775, new DateTime(2017, 7, 30)));

                // The literal is above int.MaxValue, so C# types it as uint and it widens to the
                // long parameter. IDs above it clamp to this row's age. If the date is still ahead
                // of the clock when the Init runs, that age is negative and GetFileDateById
                // returns a date after today.
                AgeGraph.Add(new IdAgePair(3603975763, new DateTime(2024, 9, 21)));
            }
            else
            {


                // First anchor of the long table. IDs under 41641738 are clamped to this row's
                // age. New rows added anywhere in this list must keep the IDs rising, or the scan
                // stops at the first row not below the target and interpolates between the wrong
                // neighbours.
                AgeGraph.Add(new IdAgePair(41641738, new DateTime(2009, 11, 25)));
                AgeGraph.Add(new IdAgePair(42131605, new DateTime(2009, 12, 3)));
                AgeGraph.Add(new IdAgePair(42281251, new DateTime(2009, 12, 6)));
                AgeGraph.Add(new IdAgePair(42464059, new DateTime(2009, 12, 8)));
                AgeGraph.Add(new IdAgePair(42833341, new DateTime(2009, 12, 14)));
                AgeGraph.Add(new IdAgePair(43022221, new DateTime(2009, 12, 17)));
                AgeGraph.Add(new IdAgePair(43071904, new DateTime(2009, 12, 18)));
                AgeGraph.Add(new IdAgePair(43463857, new DateTime(2009, 12, 27)));
                AgeGraph.Add(new IdAgePair(44059819, new DateTime(2010, 1, 8)));
                AgeGraph.Add(new IdAgePair(45354226, new DateTime(2010, 1, 26)));
                AgeGraph.Add(new IdAgePair(45831340, new DateTime(2010, 2, 2)));
                AgeGraph.Add(new IdAgePair(45966346, new DateTime(2010, 2, 4)));
                AgeGraph.Add(new IdAgePair(46836778, new DateTime(2010, 2, 16)));
                AgeGraph.Add(new IdAgePair(47263666, new DateTime(2010, 2, 22)));
                AgeGraph.Add(new IdAgePair(47662822, new DateTime(2010, 2, 28)));
                AgeGraph.Add(new IdAgePair(47824699, new DateTime(2010, 3, 2)));
                AgeGraph.Add(new IdAgePair(48058600, new DateTime(2010, 3, 6)));
                AgeGraph.Add(new IdAgePair(48253036, new DateTime(2010, 3, 8)));
                AgeGraph.Add(new IdAgePair(48576508, new DateTime(2010, 3, 13)));
                AgeGraph.Add(new IdAgePair(48788491, new DateTime(2010, 3, 15)));
                AgeGraph.Add(new IdAgePair(49227598, new DateTime(2010, 3, 21)));
                AgeGraph.Add(new IdAgePair(49415656, new DateTime(2010, 3, 23)));
                AgeGraph.Add(new IdAgePair(49765180, new DateTime(2010, 3, 28)));
                AgeGraph.Add(new IdAgePair(49998382, new DateTime(2010, 3, 31)));
                AgeGraph.Add(new IdAgePair(50365411, new DateTime(2010, 4, 6)));
                AgeGraph.Add(new IdAgePair(50802028, new DateTime(2010, 4, 12)));
                AgeGraph.Add(new IdAgePair(51282022, new DateTime(2010, 4, 19)));
                AgeGraph.Add(new IdAgePair(51762865, new DateTime(2010, 4, 26)));
                AgeGraph.Add(new IdAgePair(51897877, new DateTime(2010, 4, 27)));
                AgeGraph.Add(new IdAgePair(52035946, new DateTime(2010, 4, 29)));
                AgeGraph.Add(new IdAgePair(52138189, new DateTime(2010, 5, 1)));
                AgeGraph.Add(new IdAgePair(52361983, new DateTime(2010, 5, 4)));
                AgeGraph.Add(new IdAgePair(52795486, new DateTime(2010, 5, 10)));
                AgeGraph.Add(new IdAgePair(53698162, new DateTime(2010, 5, 23)));
                AgeGraph.Add(new IdAgePair(54187948, new DateTime(2010, 5, 30)));
                AgeGraph.Add(new IdAgePair(54476320, new DateTime(2010, 6, 3)));
                AgeGraph.Add(new IdAgePair(54816463, new DateTime(2010, 6, 8)));
                AgeGraph.Add(new IdAgePair(55315669, new DateTime(2010, 6, 16)));
                AgeGraph.Add(new IdAgePair(55477981, new DateTime(2010, 6, 18)));
                AgeGraph.Add(new IdAgePair(55667827, new DateTime(2010, 6, 21)));
                AgeGraph.Add(new IdAgePair(56028211, new DateTime(2010, 6, 27)));
                AgeGraph.Add(new IdAgePair(56258947, new DateTime(2010, 6, 30)));
                AgeGraph.Add(new IdAgePair(56354737, new DateTime(2010, 7, 1)));
                AgeGraph.Add(new IdAgePair(56616163, new DateTime(2010, 7, 6)));
                AgeGraph.Add(new IdAgePair(56915419, new DateTime(2010, 7, 11)));
                AgeGraph.Add(new IdAgePair(57056635, new DateTime(2010, 7, 13)));
                AgeGraph.Add(new IdAgePair(57182305, new DateTime(2010, 7, 15)));
                AgeGraph.Add(new IdAgePair(57849229, new DateTime(2010, 7, 26)));
                AgeGraph.Add(new IdAgePair(58003189, new DateTime(2010, 7, 28)));
                AgeGraph.Add(new IdAgePair(58213120, new DateTime(2010, 8, 1)));
                AgeGraph.Add(new IdAgePair(58453246, new DateTime(2010, 8, 4)));
                AgeGraph.Add(new IdAgePair(58730329, new DateTime(2010, 8, 9)));
                AgeGraph.Add(new IdAgePair(59048374, new DateTime(2010, 8, 15)));
                AgeGraph.Add(new IdAgePair(59577775, new DateTime(2010, 8, 23)));
                AgeGraph.Add(new IdAgePair(59869174, new DateTime(2010, 8, 27)));
                AgeGraph.Add(new IdAgePair(59976937, new DateTime(2010, 8, 29)));
                AgeGraph.Add(new IdAgePair(60154840, new DateTime(2010, 9, 1)));
                AgeGraph.Add(new IdAgePair(60271597, new DateTime(2010, 9, 3)));
                AgeGraph.Add(new IdAgePair(60326779, new DateTime(2010, 9, 4)));
                AgeGraph.Add(new IdAgePair(60516577, new DateTime(2010, 9, 7)));
                AgeGraph.Add(new IdAgePair(60735766, new DateTime(2010, 9, 10)));
                AgeGraph.Add(new IdAgePair(60771397, new DateTime(2010, 9, 11)));
                AgeGraph.Add(new IdAgePair(61064359, new DateTime(2010, 9, 15)));
                AgeGraph.Add(new IdAgePair(61335061, new DateTime(2010, 9, 20)));
                AgeGraph.Add(new IdAgePair(61510051, new DateTime(2010, 9, 22)));
                AgeGraph.Add(new IdAgePair(61746784, new DateTime(2010, 9, 26)));
                AgeGraph.Add(new IdAgePair(61920079, new DateTime(2010, 9, 28)));
                AgeGraph.Add(new IdAgePair(62182291, new DateTime(2010, 10, 3)));
                AgeGraph.Add(new IdAgePair(62439526, new DateTime(2010, 10, 6)));
                AgeGraph.Add(new IdAgePair(62674744, new DateTime(2010, 10, 10)));
                AgeGraph.Add(new IdAgePair(63007144, new DateTime(2010, 10, 14)));
                AgeGraph.Add(new IdAgePair(63433753, new DateTime(2010, 10, 21)));
                AgeGraph.Add(new IdAgePair(63920764, new DateTime(2010, 10, 28)));
                AgeGraph.Add(new IdAgePair(64099237, new DateTime(2010, 10, 31)));
                AgeGraph.Add(new IdAgePair(64369201, new DateTime(2010, 11, 4)));
                AgeGraph.Add(new IdAgePair(64855120, new DateTime(2010, 11, 11)));
                AgeGraph.Add(new IdAgePair(65128483, new DateTime(2010, 11, 15)));
                AgeGraph.Add(new IdAgePair(65812549, new DateTime(2010, 11, 24)));
                AgeGraph.Add(new IdAgePair(66067687, new DateTime(2010, 11, 28)));
                AgeGraph.Add(new IdAgePair(66434221, new DateTime(2010, 12, 3)));
                AgeGraph.Add(new IdAgePair(66636400, new DateTime(2010, 12, 6)));
                AgeGraph.Add(new IdAgePair(66925102, new DateTime(2010, 12, 10)));
                AgeGraph.Add(new IdAgePair(67115809, new DateTime(2010, 12, 13)));
                AgeGraph.Add(new IdAgePair(67381189, new DateTime(2010, 12, 17)));
                AgeGraph.Add(new IdAgePair(68216491, new DateTime(2011, 1, 3)));
                AgeGraph.Add(new IdAgePair(68363920, new DateTime(2011, 1, 5)));
                AgeGraph.Add(new IdAgePair(68591626, new DateTime(2011, 1, 9)));
                AgeGraph.Add(new IdAgePair(68724964, new DateTime(2011, 1, 11)));
                AgeGraph.Add(new IdAgePair(69020371, new DateTime(2011, 1, 15)));
                AgeGraph.Add(new IdAgePair(69058300, new DateTime(2011, 1, 16)));
                AgeGraph.Add(new IdAgePair(69526879, new DateTime(2011, 1, 22)));
                AgeGraph.Add(new IdAgePair(69638953, new DateTime(2011, 1, 24)));
                AgeGraph.Add(new IdAgePair(70048396, new DateTime(2011, 1, 30)));
                AgeGraph.Add(new IdAgePair(70353601, new DateTime(2011, 2, 2)));
                AgeGraph.Add(new IdAgePair(70607992, new DateTime(2011, 2, 6)));
                AgeGraph.Add(new IdAgePair(70842634, new DateTime(2011, 2, 9)));
                AgeGraph.Add(new IdAgePair(72068353, new DateTime(2011, 2, 27)));
                AgeGraph.Add(new IdAgePair(72253900, new DateTime(2011, 3, 1)));
                AgeGraph.Add(new IdAgePair(73091155, new DateTime(2011, 3, 13)));
                AgeGraph.Add(new IdAgePair(73711459, new DateTime(2011, 3, 22)));
                AgeGraph.Add(new IdAgePair(74024812, new DateTime(2011, 3, 27)));
                AgeGraph.Add(new IdAgePair(74130739, new DateTime(2011, 3, 28)));
                AgeGraph.Add(new IdAgePair(74281249, new DateTime(2011, 3, 30)));
                AgeGraph.Add(new IdAgePair(74339029, new DateTime(2011, 3, 31)));
                AgeGraph.Add(new IdAgePair(74401132, new DateTime(2011, 4, 1)));
                AgeGraph.Add(new IdAgePair(74428075, new DateTime(2011, 4, 2)));
                // This row and the one after are 92 days apart with no anchor in between. IDs
                // across those 5902053 values are placed on days no row covers, at a steady rate
                // of roughly 64000 IDs per day, because the lookup is linear inside each bracket.
                AgeGraph.Add(new IdAgePair(80330128, new DateTime(2011, 7, 3)));
                AgeGraph.Add(new IdAgePair(82353928, new DateTime(2011, 8, 7)));
                AgeGraph.Add(new IdAgePair(84964312, new DateTime(2011, 9, 19)));
                AgeGraph.Add(new IdAgePair(85031671, new DateTime(2011, 9, 20)));
                AgeGraph.Add(new IdAgePair(85295680, new DateTime(2011, 9, 25)));
                AgeGraph.Add(new IdAgePair(85967710, new DateTime(2011, 10, 4)));
                AgeGraph.Add(new IdAgePair(86362519, new DateTime(2011, 10, 10)));
                AgeGraph.Add(new IdAgePair(86765323, new DateTime(2011, 10, 16)));
                AgeGraph.Add(new IdAgePair(86815741, new DateTime(2011, 10, 17)));
                AgeGraph.Add(new IdAgePair(86989085, new DateTime(2011, 10, 19)));
                AgeGraph.Add(new IdAgePair(87677437, new DateTime(2011, 10, 30)));
                AgeGraph.Add(new IdAgePair(87880750, new DateTime(2011, 11, 1)));
                AgeGraph.Add(new IdAgePair(88719163, new DateTime(2011, 11, 13)));
                AgeGraph.Add(new IdAgePair(88800301, new DateTime(2011, 11, 14)));
                AgeGraph.Add(new IdAgePair(88823251, new DateTime(2011, 11, 15)));
                AgeGraph.Add(new IdAgePair(90099664, new DateTime(2011, 12, 4)));
                AgeGraph.Add(new IdAgePair(90200182, new DateTime(2011, 12, 5)));
                AgeGraph.Add(new IdAgePair(93898471, new DateTime(2012, 1, 30)));
                AgeGraph.Add(new IdAgePair(94998184, new DateTime(2012, 2, 12)));
                AgeGraph.Add(new IdAgePair(95024530, new DateTime(2012, 2, 13)));
                AgeGraph.Add(new IdAgePair(96097355, new DateTime(2012, 2, 26)));
                AgeGraph.Add(new IdAgePair(98030981, new DateTime(2012, 3, 20)));
                AgeGraph.Add(new IdAgePair(99178913, new DateTime(2012, 4, 3)));
                AgeGraph.Add(new IdAgePair(99259754, new DateTime(2012, 4, 4)));
                // A 56-day gap follows this row, during which the ID moves by 4610331. An ID in
                // that range gets an age by straight-line interpolation, so its day is only as
                // accurate as the assumption that IDs grew evenly over those weeks.
                AgeGraph.Add(new IdAgePair(103870085, new DateTime(2012, 5, 30)));
                AgeGraph.Add(new IdAgePair(103969307, new DateTime(2012, 5, 31)));
                AgeGraph.Add(new IdAgePair(104464913, new DateTime(2012, 6, 6)));
                AgeGraph.Add(new IdAgePair(104848604, new DateTime(2012, 6, 11)));
                AgeGraph.Add(new IdAgePair(105935609, new DateTime(2012, 6, 24)));
                AgeGraph.Add(new IdAgePair(106710371, new DateTime(2012, 7, 3)));
                AgeGraph.Add(new IdAgePair(111061847, new DateTime(2012, 8, 25)));
                AgeGraph.Add(new IdAgePair(111148955, new DateTime(2012, 8, 26)));
                AgeGraph.Add(new IdAgePair(111216827, new DateTime(2012, 8, 27)));
                AgeGraph.Add(new IdAgePair(111316832, new DateTime(2012, 8, 28)));
                AgeGraph.Add(new IdAgePair(112131083, new DateTime(2012, 9, 6)));
                AgeGraph.Add(new IdAgePair(112441955, new DateTime(2012, 9, 10)));
                AgeGraph.Add(new IdAgePair(112542998, new DateTime(2012, 9, 11)));
                AgeGraph.Add(new IdAgePair(112641098, new DateTime(2012, 9, 12)));
                AgeGraph.Add(new IdAgePair(112822894, new DateTime(2012, 9, 14)));
                AgeGraph.Add(new IdAgePair(113241610, new DateTime(2012, 9, 19)));
                AgeGraph.Add(new IdAgePair(113349814, new DateTime(2012, 9, 20)));
                AgeGraph.Add(new IdAgePair(113718880, new DateTime(2012, 9, 24)));
                AgeGraph.Add(new IdAgePair(114650830, new DateTime(2012, 10, 4)));
                AgeGraph.Add(new IdAgePair(115318357, new DateTime(2012, 10, 11)));
                AgeGraph.Add(new IdAgePair(118945603, new DateTime(2012, 11, 16)));
                AgeGraph.Add(new IdAgePair(119019196, new DateTime(2012, 11, 17)));
                AgeGraph.Add(new IdAgePair(119675071, new DateTime(2012, 11, 23)));
                AgeGraph.Add(new IdAgePair(119778529, new DateTime(2012, 11, 24)));
                AgeGraph.Add(new IdAgePair(119863504, new DateTime(2012, 11, 25)));
                AgeGraph.Add(new IdAgePair(120403159, new DateTime(2012, 11, 30)));
                AgeGraph.Add(new IdAgePair(121317274, new DateTime(2012, 12, 9)));
                AgeGraph.Add(new IdAgePair(121741831, new DateTime(2012, 12, 13)));
                AgeGraph.Add(new IdAgePair(122006350, new DateTime(2012, 12, 16)));
                AgeGraph.Add(new IdAgePair(122036422, new DateTime(2012, 12, 17)));
                AgeGraph.Add(new IdAgePair(124304104, new DateTime(2013, 1, 11)));
                AgeGraph.Add(new IdAgePair(125063756, new DateTime(2013, 1, 18)));
                AgeGraph.Add(new IdAgePair(125874842, new DateTime(2013, 1, 25)));
                AgeGraph.Add(new IdAgePair(126690449, new DateTime(2013, 2, 1)));
                AgeGraph.Add(new IdAgePair(126749774, new DateTime(2013, 2, 2)));
                AgeGraph.Add(new IdAgePair(127436750, new DateTime(2013, 2, 7)));
                AgeGraph.Add(new IdAgePair(128099066, new DateTime(2013, 2, 13)));
                AgeGraph.Add(new IdAgePair(128211281, new DateTime(2013, 2, 14)));
                AgeGraph.Add(new IdAgePair(129136301, new DateTime(2013, 2, 22)));
                AgeGraph.Add(new IdAgePair(129998423, new DateTime(2013, 3, 1)));
                AgeGraph.Add(new IdAgePair(130816412, new DateTime(2013, 3, 8)));
                AgeGraph.Add(new IdAgePair(131625602, new DateTime(2013, 3, 15)));
                AgeGraph.Add(new IdAgePair(132453629, new DateTime(2013, 3, 22)));
                AgeGraph.Add(new IdAgePair(133211207, new DateTime(2013, 3, 28)));
                AgeGraph.Add(new IdAgePair(134072885, new DateTime(2013, 4, 5)));
                AgeGraph.Add(new IdAgePair(134830853, new DateTime(2013, 4, 12)));
                AgeGraph.Add(new IdAgePair(135445784, new DateTime(2013, 4, 17)));
                AgeGraph.Add(new IdAgePair(135663188, new DateTime(2013, 4, 19)));
                AgeGraph.Add(new IdAgePair(136532549, new DateTime(2013, 4, 27)));
                AgeGraph.Add(new IdAgePair(137272550, new DateTime(2013, 5, 3)));
                AgeGraph.Add(new IdAgePair(137298956, new DateTime(2013, 5, 4)));
                AgeGraph.Add(new IdAgePair(137983880, new DateTime(2013, 5, 10)));
                AgeGraph.Add(new IdAgePair(138632153, new DateTime(2013, 5, 15)));
                AgeGraph.Add(new IdAgePair(138718775, new DateTime(2013, 5, 16)));
                AgeGraph.Add(new IdAgePair(138825224, new DateTime(2013, 5, 17)));
                AgeGraph.Add(new IdAgePair(139642646, new DateTime(2013, 5, 24)));
                AgeGraph.Add(new IdAgePair(140542027, new DateTime(2013, 6, 1)));
                AgeGraph.Add(new IdAgePair(141130261, new DateTime(2013, 6, 5)));
                AgeGraph.Add(new IdAgePair(141948289, new DateTime(2013, 6, 12)));
                AgeGraph.Add(new IdAgePair(142999828, new DateTime(2013, 6, 20)));
                AgeGraph.Add(new IdAgePair(143944393, new DateTime(2013, 6, 28)));
                AgeGraph.Add(new IdAgePair(144007849, new DateTime(2013, 6, 29)));
                AgeGraph.Add(new IdAgePair(144679220, new DateTime(2013, 7, 4)));
                AgeGraph.Add(new IdAgePair(145717529, new DateTime(2013, 7, 12)));
                AgeGraph.Add(new IdAgePair(146648540, new DateTime(2013, 7, 19)));
                AgeGraph.Add(new IdAgePair(146839739, new DateTime(2013, 7, 21)));
                AgeGraph.Add(new IdAgePair(148466123, new DateTime(2013, 8, 2)));
                AgeGraph.Add(new IdAgePair(148569302, new DateTime(2013, 8, 3)));
                AgeGraph.Add(new IdAgePair(149250989, new DateTime(2013, 8, 8)));
                AgeGraph.Add(new IdAgePair(149734088, new DateTime(2013, 8, 12)));
                AgeGraph.Add(new IdAgePair(150243884, new DateTime(2013, 8, 16)));
                AgeGraph.Add(new IdAgePair(151169366, new DateTime(2013, 8, 23)));
                AgeGraph.Add(new IdAgePair(151959722, new DateTime(2013, 8, 29)));
                AgeGraph.Add(new IdAgePair(152109095, new DateTime(2013, 8, 30)));
                AgeGraph.Add(new IdAgePair(152922311, new DateTime(2013, 9, 5)));
                AgeGraph.Add(new IdAgePair(153915608, new DateTime(2013, 9, 12)));
                AgeGraph.Add(new IdAgePair(155034851, new DateTime(2013, 9, 20)));
                AgeGraph.Add(new IdAgePair(155069960, new DateTime(2013, 9, 21)));
                AgeGraph.Add(new IdAgePair(156794333, new DateTime(2013, 10, 3)));
                AgeGraph.Add(new IdAgePair(157793480, new DateTime(2013, 10, 10)));
                AgeGraph.Add(new IdAgePair(158831036, new DateTime(2013, 10, 18)));
                AgeGraph.Add(new IdAgePair(159931262, new DateTime(2013, 10, 25)));
                AgeGraph.Add(new IdAgePair(161160425, new DateTime(2013, 11, 3)));
                AgeGraph.Add(new IdAgePair(161971574, new DateTime(2013, 11, 8)));
                AgeGraph.Add(new IdAgePair(162933176, new DateTime(2013, 11, 14)));
                AgeGraph.Add(new IdAgePair(164110622, new DateTime(2013, 11, 23)));
                AgeGraph.Add(new IdAgePair(164270666, new DateTime(2013, 11, 24)));
                AgeGraph.Add(new IdAgePair(165215093, new DateTime(2013, 11, 30)));
                AgeGraph.Add(new IdAgePair(166291562, new DateTime(2013, 12, 7)));
                AgeGraph.Add(new IdAgePair(170651855, new DateTime(2014, 1, 10)));
                AgeGraph.Add(new IdAgePair(170821094, new DateTime(2014, 1, 12)));
                AgeGraph.Add(new IdAgePair(172090451, new DateTime(2014, 1, 19)));
                AgeGraph.Add(new IdAgePair(172983227, new DateTime(2014, 1, 24)));
                AgeGraph.Add(new IdAgePair(174328394, new DateTime(2014, 2, 1)));
                AgeGraph.Add(new IdAgePair(177966467, new DateTime(2014, 2, 21)));
                AgeGraph.Add(new IdAgePair(179297483, new DateTime(2014, 3, 1)));
                AgeGraph.Add(new IdAgePair(180691241, new DateTime(2014, 3, 9)));
                AgeGraph.Add(new IdAgePair(181876292, new DateTime(2014, 3, 16)));
                AgeGraph.Add(new IdAgePair(182281931, new DateTime(2014, 3, 18)));
                AgeGraph.Add(new IdAgePair(183272930, new DateTime(2014, 3, 23)));
                AgeGraph.Add(new IdAgePair(184359125, new DateTime(2014, 3, 29)));
                AgeGraph.Add(new IdAgePair(185623001, new DateTime(2014, 4, 5)));
                AgeGraph.Add(new IdAgePair(186823937, new DateTime(2014, 4, 12)));
                AgeGraph.Add(new IdAgePair(188068934, new DateTime(2014, 4, 19)));
                AgeGraph.Add(new IdAgePair(189271934, new DateTime(2014, 4, 26)));
                AgeGraph.Add(new IdAgePair(190621838, new DateTime(2014, 5, 3)));
                AgeGraph.Add(new IdAgePair(192016229, new DateTime(2014, 5, 11)));
                AgeGraph.Add(new IdAgePair(193326614, new DateTime(2014, 5, 18)));
                AgeGraph.Add(new IdAgePair(195981365, new DateTime(2014, 6, 1)));
                AgeGraph.Add(new IdAgePair(197261903, new DateTime(2014, 6, 7)));
                AgeGraph.Add(new IdAgePair(197572601, new DateTime(2014, 6, 9)));
                AgeGraph.Add(new IdAgePair(198670877, new DateTime(2014, 6, 15)));
                AgeGraph.Add(new IdAgePair(200045054, new DateTime(2014, 6, 22)));
                AgeGraph.Add(new IdAgePair(201256658, new DateTime(2014, 6, 27)));
                AgeGraph.Add(new IdAgePair(204415807, new DateTime(2014, 7, 12)));
                AgeGraph.Add(new IdAgePair(205989346, new DateTime(2014, 7, 20)));
                AgeGraph.Add(new IdAgePair(207354256, new DateTime(2014, 7, 27)));
                AgeGraph.Add(new IdAgePair(208791343, new DateTime(2014, 8, 3)));
                AgeGraph.Add(new IdAgePair(208949563, new DateTime(2014, 8, 4)));
                AgeGraph.Add(new IdAgePair(209975584, new DateTime(2014, 8, 10)));
                AgeGraph.Add(new IdAgePair(211326085, new DateTime(2014, 8, 17)));
                AgeGraph.Add(new IdAgePair(212605843, new DateTime(2014, 8, 24)));
                AgeGraph.Add(new IdAgePair(214054843, new DateTime(2014, 8, 31)));
                AgeGraph.Add(new IdAgePair(216917611, new DateTime(2014, 9, 13)));
                AgeGraph.Add(new IdAgePair(217010953, new DateTime(2014, 9, 14)));
                AgeGraph.Add(new IdAgePair(217425250, new DateTime(2014, 9, 15)));
                AgeGraph.Add(new IdAgePair(217904149, new DateTime(2014, 9, 17)));
                AgeGraph.Add(new IdAgePair(218412604, new DateTime(2014, 9, 20)));
                AgeGraph.Add(new IdAgePair(221547769, new DateTime(2014, 10, 5)));
                AgeGraph.Add(new IdAgePair(222873265, new DateTime(2014, 10, 11)));
                AgeGraph.Add(new IdAgePair(224295748, new DateTime(2014, 10, 18)));
                AgeGraph.Add(new IdAgePair(225853849, new DateTime(2014, 10, 25)));
                AgeGraph.Add(new IdAgePair(226622941, new DateTime(2014, 10, 28)));
                AgeGraph.Add(new IdAgePair(227378299, new DateTime(2014, 11, 1)));
                AgeGraph.Add(new IdAgePair(227543974, new DateTime(2014, 11, 2)));
                AgeGraph.Add(new IdAgePair(229015522, new DateTime(2014, 11, 8)));
                AgeGraph.Add(new IdAgePair(230437642, new DateTime(2014, 11, 14)));
                AgeGraph.Add(new IdAgePair(232338115, new DateTime(2014, 11, 22)));
                AgeGraph.Add(new IdAgePair(234018907, new DateTime(2014, 11, 29)));
                AgeGraph.Add(new IdAgePair(235315939, new DateTime(2014, 12, 4)));
                // The next row is 44 days later and 9567477 IDs higher. Dense weekly rows resume
                // after it, so the estimate for IDs inside this span comes from one line while
                // neighbouring spans use several.
                AgeGraph.Add(new IdAgePair(244883416, new DateTime(2015, 1, 17)));
                AgeGraph.Add(new IdAgePair(246716722, new DateTime(2015, 1, 24)));
                AgeGraph.Add(new IdAgePair(248803369, new DateTime(2015, 2, 1)));
                AgeGraph.Add(new IdAgePair(250853362, new DateTime(2015, 2, 8)));
                AgeGraph.Add(new IdAgePair(251265475, new DateTime(2015, 2, 9)));
                AgeGraph.Add(new IdAgePair(252584311, new DateTime(2015, 2, 14)));
                AgeGraph.Add(new IdAgePair(252997216, new DateTime(2015, 2, 16)));
                AgeGraph.Add(new IdAgePair(254503705, new DateTime(2015, 2, 21)));
                AgeGraph.Add(new IdAgePair(256839496, new DateTime(2015, 3, 1)));
                AgeGraph.Add(new IdAgePair(259031258, new DateTime(2015, 3, 9)));
                AgeGraph.Add(new IdAgePair(260463401, new DateTime(2015, 3, 14)));
                AgeGraph.Add(new IdAgePair(262381583, new DateTime(2015, 3, 21)));
                AgeGraph.Add(new IdAgePair(266591273, new DateTime(2015, 4, 5)));
                AgeGraph.Add(new IdAgePair(268516898, new DateTime(2015, 4, 11)));
                AgeGraph.Add(new IdAgePair(268693667, new DateTime(2015, 4, 12)));
                AgeGraph.Add(new IdAgePair(269516246, new DateTime(2015, 4, 15)));
                AgeGraph.Add(new IdAgePair(270473792, new DateTime(2015, 4, 18)));
                AgeGraph.Add(new IdAgePair(271134707, new DateTime(2015, 4, 20)));
                AgeGraph.Add(new IdAgePair(272646605, new DateTime(2015, 4, 26)));
                AgeGraph.Add(new IdAgePair(274598714, new DateTime(2015, 5, 3)));
                AgeGraph.Add(new IdAgePair(276644078, new DateTime(2015, 5, 10)));
                AgeGraph.Add(new IdAgePair(278587046, new DateTime(2015, 5, 17)));
                AgeGraph.Add(new IdAgePair(280797005, new DateTime(2015, 5, 24)));
                AgeGraph.Add(new IdAgePair(282625940, new DateTime(2015, 5, 30)));
                AgeGraph.Add(new IdAgePair(284802368, new DateTime(2015, 6, 6)));
                AgeGraph.Add(new IdAgePair(286876643, new DateTime(2015, 6, 13)));
                AgeGraph.Add(new IdAgePair(288815753, new DateTime(2015, 6, 20)));
                AgeGraph.Add(new IdAgePair(293624966, new DateTime(2015, 7, 5)));
                AgeGraph.Add(new IdAgePair(295486733, new DateTime(2015, 7, 11)));
                AgeGraph.Add(new IdAgePair(297571448, new DateTime(2015, 7, 18)));
                AgeGraph.Add(new IdAgePair(299703584, new DateTime(2015, 7, 25)));
                AgeGraph.Add(new IdAgePair(302066999, new DateTime(2015, 8, 1)));
                AgeGraph.Add(new IdAgePair(304178342, new DateTime(2015, 8, 8)));
                AgeGraph.Add(new IdAgePair(306290837, new DateTime(2015, 8, 15)));
                AgeGraph.Add(new IdAgePair(311056082, new DateTime(2015, 8, 29)));
                AgeGraph.Add(new IdAgePair(311146865, new DateTime(2015, 8, 30)));
                AgeGraph.Add(new IdAgePair(313426520, new DateTime(2015, 9, 5)));
                AgeGraph.Add(new IdAgePair(315803300, new DateTime(2015, 9, 12)));
                AgeGraph.Add(new IdAgePair(316983212, new DateTime(2015, 9, 15)));
                AgeGraph.Add(new IdAgePair(317352908, new DateTime(2015, 9, 16)));
                AgeGraph.Add(new IdAgePair(318190790, new DateTime(2015, 9, 19)));
                AgeGraph.Add(new IdAgePair(320765246, new DateTime(2015, 9, 26)));
                AgeGraph.Add(new IdAgePair(323342699, new DateTime(2015, 10, 3)));
                AgeGraph.Add(new IdAgePair(323674700, new DateTime(2015, 10, 4)));
                AgeGraph.Add(new IdAgePair(326127659, new DateTime(2015, 10, 11)));
                AgeGraph.Add(new IdAgePair(328335419, new DateTime(2015, 10, 17)));
                AgeGraph.Add(new IdAgePair(331280867, new DateTime(2015, 10, 25)));
                AgeGraph.Add(new IdAgePair(333661487, new DateTime(2015, 10, 31)));
                AgeGraph.Add(new IdAgePair(336287873, new DateTime(2015, 11, 7)));
                AgeGraph.Add(new IdAgePair(339027056, new DateTime(2015, 11, 14)));
                AgeGraph.Add(new IdAgePair(342241709, new DateTime(2015, 11, 22)));
                AgeGraph.Add(new IdAgePair(344675699, new DateTime(2015, 11, 28)));
                // Another gap of 42 days before the next row. Rows are spaced roughly a week apart
                // on either side, so an estimate in this range can be off by more than elsewhere
                // even though nearby ones are tight.
                AgeGraph.Add(new IdAgePair(360072488, new DateTime(2016, 1, 9)));
                AgeGraph.Add(new IdAgePair(363247544, new DateTime(2016, 1, 16)));
                AgeGraph.Add(new IdAgePair(363346055, new DateTime(2016, 1, 17)));
                AgeGraph.Add(new IdAgePair(366453752, new DateTime(2016, 1, 23)));
                AgeGraph.Add(new IdAgePair(366588380, new DateTime(2016, 1, 24)));
                AgeGraph.Add(new IdAgePair(370067375, new DateTime(2016, 1, 31)));
                AgeGraph.Add(new IdAgePair(372844897, new DateTime(2016, 2, 6)));
                AgeGraph.Add(new IdAgePair(376197964, new DateTime(2016, 2, 13)));
                AgeGraph.Add(new IdAgePair(376381675, new DateTime(2016, 2, 14)));
                AgeGraph.Add(new IdAgePair(379680883, new DateTime(2016, 2, 21)));
                AgeGraph.Add(new IdAgePair(382948057, new DateTime(2016, 2, 28)));
                AgeGraph.Add(new IdAgePair(386189359, new DateTime(2016, 3, 5)));
                AgeGraph.Add(new IdAgePair(389438866, new DateTime(2016, 3, 12)));
                AgeGraph.Add(new IdAgePair(393401020, new DateTime(2016, 3, 20)));
                AgeGraph.Add(new IdAgePair(396431005, new DateTime(2016, 3, 26)));
                AgeGraph.Add(new IdAgePair(399992485, new DateTime(2016, 4, 3)));
                AgeGraph.Add(new IdAgePair(402978277, new DateTime(2016, 4, 9)));
                AgeGraph.Add(new IdAgePair(406506079, new DateTime(2016, 4, 16)));
                AgeGraph.Add(new IdAgePair(409964050, new DateTime(2016, 4, 23)));
                AgeGraph.Add(new IdAgePair(412920667, new DateTime(2016, 4, 29)));
                AgeGraph.Add(new IdAgePair(413278306, new DateTime(2016, 4, 30)));
                AgeGraph.Add(new IdAgePair(416638435, new DateTime(2016, 5, 7)));
                AgeGraph.Add(new IdAgePair(420085396, new DateTime(2016, 5, 14)));
                AgeGraph.Add(new IdAgePair(423968761, new DateTime(2016, 5, 21)));
                AgeGraph.Add(new IdAgePair(427456159, new DateTime(2016, 5, 27)));
                AgeGraph.Add(new IdAgePair(427555237, new DateTime(2016, 5, 28)));
                AgeGraph.Add(new IdAgePair(431280628, new DateTime(2016, 6, 4)));
                AgeGraph.Add(new IdAgePair(431861242, new DateTime(2016, 6, 5)));
                AgeGraph.Add(new IdAgePair(435284386, new DateTime(2016, 6, 12)));
                AgeGraph.Add(new IdAgePair(438593278, new DateTime(2016, 6, 18)));
                AgeGraph.Add(new IdAgePair(442453384, new DateTime(2016, 6, 25)));
                AgeGraph.Add(new IdAgePair(446284132, new DateTime(2016, 7, 2)));
                AgeGraph.Add(new IdAgePair(449582740, new DateTime(2016, 7, 9)));
                AgeGraph.Add(new IdAgePair(453160963, new DateTime(2016, 7, 16)));
                AgeGraph.Add(new IdAgePair(456826660, new DateTime(2016, 7, 23)));
                AgeGraph.Add(new IdAgePair(460687066, new DateTime(2016, 7, 30)));
                AgeGraph.Add(new IdAgePair(464549798, new DateTime(2016, 8, 6)));
                AgeGraph.Add(new IdAgePair(468036125, new DateTime(2016, 8, 13)));
                AgeGraph.Add(new IdAgePair(471414413, new DateTime(2016, 8, 20)));
                AgeGraph.Add(new IdAgePair(471512507, new DateTime(2016, 8, 21)));
                AgeGraph.Add(new IdAgePair(474494398, new DateTime(2016, 8, 27)));
                AgeGraph.Add(new IdAgePair(477780070, new DateTime(2016, 9, 3)));
                AgeGraph.Add(new IdAgePair(481194235, new DateTime(2016, 9, 10)));
                AgeGraph.Add(new IdAgePair(484335571, new DateTime(2016, 9, 17)));
                AgeGraph.Add(new IdAgePair(485619325, new DateTime(2016, 9, 19)));
                AgeGraph.Add(new IdAgePair(487979074, new DateTime(2016, 9, 24)));
                AgeGraph.Add(new IdAgePair(491646910, new DateTime(2016, 10, 1)));
                AgeGraph.Add(new IdAgePair(495043639, new DateTime(2016, 10, 8)));
                AgeGraph.Add(new IdAgePair(498872611, new DateTime(2016, 10, 15)));
                AgeGraph.Add(new IdAgePair(502232200, new DateTime(2016, 10, 22)));
                AgeGraph.Add(new IdAgePair(506610394, new DateTime(2016, 10, 30)));
                AgeGraph.Add(new IdAgePair(510620602, new DateTime(2016, 11, 6)));
                AgeGraph.Add(new IdAgePair(514913872, new DateTime(2016, 11, 13)));
                AgeGraph.Add(new IdAgePair(519795412, new DateTime(2016, 11, 21)));
                AgeGraph.Add(new IdAgePair(523770214, new DateTime(2016, 11, 27)));
                AgeGraph.Add(new IdAgePair(529044310, new DateTime(2016, 12, 4)));
                // The next row is 41 days later and 26928303 IDs higher. Interpolation treats all
                // of that as even growth, so every ID in the span gets a day between these two
                // anchors in proportion to its distance from this row.
                AgeGraph.Add(new IdAgePair(555972613, new DateTime(2017, 1, 14)));
                AgeGraph.Add(new IdAgePair(561918457, new DateTime(2017, 1, 22)));
                AgeGraph.Add(new IdAgePair(562249684, new DateTime(2017, 1, 23)));
                AgeGraph.Add(new IdAgePair(566255836, new DateTime(2017, 1, 28)));
                AgeGraph.Add(new IdAgePair(566481544, new DateTime(2017, 1, 29)));
                AgeGraph.Add(new IdAgePair(571671709, new DateTime(2017, 2, 4)));
                AgeGraph.Add(new IdAgePair(576753346, new DateTime(2017, 2, 11)));
                // This row and the next are only 30 IDs apart but one day apart. ID 583007113
                // gives Perc exactly 0.5 and -0.5, which Convert.ToInt32 rounds to the even value
                // 0, so it keeps this row's age. From 583007114 on, -0.533 rounds to -1 and the
                // next day is returned.
                AgeGraph.Add(new IdAgePair(583007098, new DateTime(2017, 2, 19)));
                AgeGraph.Add(new IdAgePair(583007128, new DateTime(2017, 2, 20)));
                AgeGraph.Add(new IdAgePair(587385134, new DateTime(2017, 2, 25)));
                AgeGraph.Add(new IdAgePair(592867082, new DateTime(2017, 3, 4)));
                AgeGraph.Add(new IdAgePair(597953576, new DateTime(2017, 3, 11)));
                AgeGraph.Add(new IdAgePair(603642587, new DateTime(2017, 3, 19)));
                AgeGraph.Add(new IdAgePair(609058211, new DateTime(2017, 3, 26)));
                // Together with the rows above and below, this forms a narrow ID range spread over
                // many days. Example: ID 609058280 lies between 609058265 and 609058295, so Perc
                // is 15/30 = 0.5. Times -9 that is -4.5, which rounds to the even -4, so the
                // result is four days after this row's date.
                AgeGraph.Add(new IdAgePair(609058265, new DateTime(2017, 3, 30)));
                AgeGraph.Add(new IdAgePair(609058295, new DateTime(2017, 4, 8)));
                AgeGraph.Add(new IdAgePair(621973523, new DateTime(2017, 4, 16)));
                AgeGraph.Add(new IdAgePair(625958918, new DateTime(2017, 4, 22)));
                AgeGraph.Add(new IdAgePair(630889493, new DateTime(2017, 4, 30)));
                // 111 IDs and three days separate this row from the one above. IDs between them
                // move the estimate by one day for about every 37 IDs; the rounding steps happen
                // where Perc times -3 crosses each half.
                AgeGraph.Add(new IdAgePair(630889604, new DateTime(2017, 5, 3)));
                AgeGraph.Add(new IdAgePair(638378581, new DateTime(2017, 5, 12)));
                AgeGraph.Add(new IdAgePair(639124441, new DateTime(2017, 5, 13)));
                AgeGraph.Add(new IdAgePair(639124459, new DateTime(2017, 5, 14)));
                AgeGraph.Add(new IdAgePair(652926685, new DateTime(2017, 6, 4)));
                AgeGraph.Add(new IdAgePair(657215803, new DateTime(2017, 6, 10)));
                AgeGraph.Add(new IdAgePair(657215818, new DateTime(2017, 6, 14)));
                AgeGraph.Add(new IdAgePair(661590535, new DateTime(2017, 6, 17)));
                AgeGraph.Add(new IdAgePair(666260947, new DateTime(2017, 6, 25)));
                AgeGraph.Add(new IdAgePair(669787822, new DateTime(2017, 7, 1)));
                AgeGraph.Add(new IdAgePair(669787831, new DateTime(2017, 7, 6)));
                AgeGraph.Add(new IdAgePair(673641064, new DateTime(2017, 7, 8)));
                AgeGraph.Add(new IdAgePair(678286927, new DateTime(2017, 7, 16)));
                AgeGraph.Add(new IdAgePair(682232428, new DateTime(2017, 7, 22)));
                AgeGraph.Add(new IdAgePair(686345818, new DateTime(2017, 7, 29)));
                AgeGraph.Add(new IdAgePair(686345887, new DateTime(2017, 7, 30)));
                // This row sits in a run of four rows whose IDs differ by at most 69 while their
                // dates span 13 days. Inside this run a step of a single ID can move the estimate
                // by a day, so any ID near these values resolves almost to the anchor it is
                // closest to.
                AgeGraph.Add(new IdAgePair(686345899, new DateTime(2017, 8, 7)));
                AgeGraph.Add(new IdAgePair(686345914, new DateTime(2017, 8, 11)));
                AgeGraph.Add(new IdAgePair(694710154, new DateTime(2017, 8, 12)));
                AgeGraph.Add(new IdAgePair(699110446, new DateTime(2017, 8, 19)));
                AgeGraph.Add(new IdAgePair(703864303, new DateTime(2017, 8, 27)));
                AgeGraph.Add(new IdAgePair(707539009, new DateTime(2017, 9, 2)));
                AgeGraph.Add(new IdAgePair(711854785, new DateTime(2017, 9, 9)));
                AgeGraph.Add(new IdAgePair(716336086, new DateTime(2017, 9, 16)));
                AgeGraph.Add(new IdAgePair(720418645, new DateTime(2017, 9, 23)));
                AgeGraph.Add(new IdAgePair(725071309, new DateTime(2017, 9, 30)));
                AgeGraph.Add(new IdAgePair(729666292, new DateTime(2017, 10, 7)));
                AgeGraph.Add(new IdAgePair(734192518, new DateTime(2017, 10, 14)));
                AgeGraph.Add(new IdAgePair(738903160, new DateTime(2017, 10, 21)));
                AgeGraph.Add(new IdAgePair(743658334, new DateTime(2017, 10, 28)));
                AgeGraph.Add(new IdAgePair(748172965, new DateTime(2017, 11, 4)));
                AgeGraph.Add(new IdAgePair(757116043, new DateTime(2017, 11, 17)));
                AgeGraph.Add(new IdAgePair(758198728, new DateTime(2017, 11, 19)));
                AgeGraph.Add(new IdAgePair(758758039, new DateTime(2017, 11, 20)));
                AgeGraph.Add(new IdAgePair(760414519, new DateTime(2017, 11, 22)));
                AgeGraph.Add(new IdAgePair(762126103, new DateTime(2017, 11, 25)));
                AgeGraph.Add(new IdAgePair(767182768, new DateTime(2017, 12, 2)));
                AgeGraph.Add(new IdAgePair(775345651, new DateTime(2017, 12, 15)));
                // From this row to the next, the ID grows by 212837817 in seven days, far faster
                // than the rows before it. One estimated day here covers about 30 million IDs, so
                // the day an ID maps to depends heavily on where in this span it falls.
                AgeGraph.Add(new IdAgePair(792868840, new DateTime(2018, 1, 13)));
                AgeGraph.Add(new IdAgePair(1005706657, new DateTime(2018, 1, 20)));
                AgeGraph.Add(new IdAgePair(1011275191, new DateTime(2018, 1, 27)));
                AgeGraph.Add(new IdAgePair(1016394793, new DateTime(2018, 2, 6)));
                AgeGraph.Add(new IdAgePair(1026630517, new DateTime(2018, 2, 17)));
                AgeGraph.Add(new IdAgePair(1026630988, new DateTime(2018, 2, 19)));
                AgeGraph.Add(new IdAgePair(1032332698, new DateTime(2018, 2, 26)));
                AgeGraph.Add(new IdAgePair(1032334192, new DateTime(2018, 2, 27)));
                AgeGraph.Add(new IdAgePair(1042807117, new DateTime(2018, 3, 12)));
                AgeGraph.Add(new IdAgePair(1042807126, new DateTime(2018, 3, 16)));
                AgeGraph.Add(new IdAgePair(1057845344, new DateTime(2018, 3, 29)));
                AgeGraph.Add(new IdAgePair(1063381229, new DateTime(2018, 4, 6)));
                AgeGraph.Add(new IdAgePair(1083973589, new DateTime(2018, 5, 5)));
                AgeGraph.Add(new IdAgePair(1103731730, new DateTime(2018, 5, 31)));
                AgeGraph.Add(new IdAgePair(1118991659, new DateTime(2018, 6, 22)));
                AgeGraph.Add(new IdAgePair(1123971017, new DateTime(2018, 6, 29)));
                AgeGraph.Add(new IdAgePair(1129015361, new DateTime(2018, 7, 6)));
                AgeGraph.Add(new IdAgePair(1134004754, new DateTime(2018, 7, 13)));
                AgeGraph.Add(new IdAgePair(1149193157, new DateTime(2018, 8, 4)));
                AgeGraph.Add(new IdAgePair(1153860898, new DateTime(2018, 8, 10)));
                AgeGraph.Add(new IdAgePair(1158955171, new DateTime(2018, 8, 20)));
                AgeGraph.Add(new IdAgePair(1166462824, new DateTime(2018, 8, 27)));
                AgeGraph.Add(new IdAgePair(1179701953, new DateTime(2018, 9, 13)));
                AgeGraph.Add(new IdAgePair(1185761566, new DateTime(2018, 9, 21)));
                AgeGraph.Add(new IdAgePair(1196512285, new DateTime(2018, 10, 9)));
                AgeGraph.Add(new IdAgePair(1201593190, new DateTime(2018, 10, 17)));
                AgeGraph.Add(new IdAgePair(1201594429, new DateTime(2018, 10, 25)));
                AgeGraph.Add(new IdAgePair(1207764466, new DateTime(2018, 10, 31)));
                AgeGraph.Add(new IdAgePair(1219812163, new DateTime(2018, 11, 8)));
                AgeGraph.Add(new IdAgePair(1239384292, new DateTime(2018, 11, 22)));
                AgeGraph.Add(new IdAgePair(1252774402, new DateTime(2018, 12, 7)));
                AgeGraph.Add(new IdAgePair(1282474252, new DateTime(2019, 1, 12)));
                // The rows from here to the end are about a year apart. Every ID in these ranges
                // gets its date from one straight line per gap, with no finer anchors to correct
                // it.
                AgeGraph.Add(new IdAgePair(1653108961, new DateTime(2020, 2, 25)));
                AgeGraph.Add(new IdAgePair(1901023324, new DateTime(2021, 1, 22)));
                // Highest anchor of the long table. Every ID above 2103115682 clamps to this row's
                // age, so all of them get the same date however far above it they lie.
                AgeGraph.Add(new IdAgePair(2103115682, new DateTime(2022, 1, 10)));
            }
        }

        /// <summary>
        /// Replaces AgeGraph with one fixed table; unlike InitShutterAgeGraph it takes no switch.
        /// Its IDs run from 16889822 to 2520033169 and overlap the ranges of the other tables, so
        /// the same ID gets a different age depending on which Init ran last.
        /// </summary>
        public static void InitAdobeAgeGraph()
        {
            // Empties the shared list before filling it. The rows below are then the only ones
            // present, and their ascending order is the order the scan sees.
            AgeGraph.Clear();

            // Loop trace for ID 16900000. The first check fails because it is above 16889822. The
            // scan stops at idx 1 because 16917859 is not below it. Perc is 10178/28037, about
            // 0.363; times -1 that is -0.363, which rounds to 0, so the age is that of this row.
            AgeGraph.Add(new IdAgePair(16889822, new DateTime(2009, 9, 13)));
            AgeGraph.Add(new IdAgePair(16917859, new DateTime(2009, 9, 14)));
            AgeGraph.Add(new IdAgePair(18583138, new DateTime(2009, 11, 21)));
            AgeGraph.Add(new IdAgePair(18995958, new DateTime(2009, 12, 8)));
            AgeGraph.Add(new IdAgePair(19124759, new DateTime(2009, 12, 14)));
            AgeGraph.Add(new IdAgePair(19194587, new DateTime(2009, 12, 17)));
            AgeGraph.Add(new IdAgePair(20066868, new DateTime(2010, 1, 26)));
            AgeGraph.Add(new IdAgePair(20233027, new DateTime(2010, 2, 2)));
            AgeGraph.Add(new IdAgePair(20284557, new DateTime(2010, 2, 4)));
            AgeGraph.Add(new IdAgePair(20498538, new DateTime(2010, 2, 13)));
            AgeGraph.Add(new IdAgePair(20557576, new DateTime(2010, 2, 15)));
            AgeGraph.Add(new IdAgePair(20585931, new DateTime(2010, 2, 16)));
            AgeGraph.Add(new IdAgePair(20731477, new DateTime(2010, 2, 22)));
            AgeGraph.Add(new IdAgePair(20874201, new DateTime(2010, 2, 28)));
            AgeGraph.Add(new IdAgePair(20928999, new DateTime(2010, 3, 2)));
            AgeGraph.Add(new IdAgePair(21016789, new DateTime(2010, 3, 6)));
            AgeGraph.Add(new IdAgePair(21073190, new DateTime(2010, 3, 8)));
            AgeGraph.Add(new IdAgePair(21189335, new DateTime(2010, 3, 13)));
            AgeGraph.Add(new IdAgePair(21250660, new DateTime(2010, 3, 16)));
            AgeGraph.Add(new IdAgePair(21347980, new DateTime(2010, 3, 19)));
            AgeGraph.Add(new IdAgePair(21392736, new DateTime(2010, 3, 21)));
            AgeGraph.Add(new IdAgePair(21450287, new DateTime(2010, 3, 24)));
            AgeGraph.Add(new IdAgePair(21632212, new DateTime(2010, 3, 31)));
            AgeGraph.Add(new IdAgePair(21765977, new DateTime(2010, 4, 6)));
            AgeGraph.Add(new IdAgePair(21926204, new DateTime(2010, 4, 13)));
            AgeGraph.Add(new IdAgePair(22071473, new DateTime(2010, 4, 18)));
            AgeGraph.Add(new IdAgePair(22256007, new DateTime(2010, 4, 26)));
            AgeGraph.Add(new IdAgePair(22313430, new DateTime(2010, 4, 27)));
            AgeGraph.Add(new IdAgePair(22365613, new DateTime(2010, 4, 29)));
            AgeGraph.Add(new IdAgePair(22406073, new DateTime(2010, 5, 1)));
            AgeGraph.Add(new IdAgePair(22489140, new DateTime(2010, 5, 4)));
            AgeGraph.Add(new IdAgePair(22643325, new DateTime(2010, 5, 10)));
            AgeGraph.Add(new IdAgePair(22858008, new DateTime(2010, 5, 18)));
            AgeGraph.Add(new IdAgePair(22930594, new DateTime(2010, 5, 21)));
            AgeGraph.Add(new IdAgePair(23256210, new DateTime(2010, 6, 3)));
            AgeGraph.Add(new IdAgePair(23376770, new DateTime(2010, 6, 8)));
            AgeGraph.Add(new IdAgePair(23514721, new DateTime(2010, 6, 14)));
            AgeGraph.Add(new IdAgePair(23620212, new DateTime(2010, 6, 18)));
            AgeGraph.Add(new IdAgePair(23688157, new DateTime(2010, 6, 21)));
            AgeGraph.Add(new IdAgePair(23815577, new DateTime(2010, 6, 26)));
            AgeGraph.Add(new IdAgePair(23891743, new DateTime(2010, 6, 29)));
            AgeGraph.Add(new IdAgePair(23940605, new DateTime(2010, 7, 1)));
            AgeGraph.Add(new IdAgePair(24030289, new DateTime(2010, 7, 5)));
            AgeGraph.Add(new IdAgePair(24166806, new DateTime(2010, 7, 11)));
            AgeGraph.Add(new IdAgePair(24214160, new DateTime(2010, 7, 13)));
            AgeGraph.Add(new IdAgePair(24264061, new DateTime(2010, 7, 15)));
            AgeGraph.Add(new IdAgePair(24377070, new DateTime(2010, 7, 19)));
            AgeGraph.Add(new IdAgePair(24482753, new DateTime(2010, 7, 24)));
            AgeGraph.Add(new IdAgePair(24567603, new DateTime(2010, 7, 27)));
            AgeGraph.Add(new IdAgePair(24649784, new DateTime(2010, 7, 30)));
            AgeGraph.Add(new IdAgePair(24747657, new DateTime(2010, 8, 3)));
            AgeGraph.Add(new IdAgePair(24772308, new DateTime(2010, 8, 4)));
            AgeGraph.Add(new IdAgePair(24841148, new DateTime(2010, 8, 7)));
            AgeGraph.Add(new IdAgePair(24988954, new DateTime(2010, 8, 13)));
            AgeGraph.Add(new IdAgePair(25204781, new DateTime(2010, 8, 22)));
            AgeGraph.Add(new IdAgePair(25234049, new DateTime(2010, 8, 23)));
            AgeGraph.Add(new IdAgePair(25316647, new DateTime(2010, 8, 26)));
            AgeGraph.Add(new IdAgePair(25383977, new DateTime(2010, 8, 29)));
            AgeGraph.Add(new IdAgePair(25448264, new DateTime(2010, 8, 31)));
            AgeGraph.Add(new IdAgePair(25506308, new DateTime(2010, 9, 2)));
            AgeGraph.Add(new IdAgePair(25545245, new DateTime(2010, 9, 4)));
            AgeGraph.Add(new IdAgePair(25609455, new DateTime(2010, 9, 6)));
            AgeGraph.Add(new IdAgePair(25697130, new DateTime(2010, 9, 9)));
            AgeGraph.Add(new IdAgePair(25737659, new DateTime(2010, 9, 11)));
            AgeGraph.Add(new IdAgePair(25862700, new DateTime(2010, 9, 15)));
            AgeGraph.Add(new IdAgePair(25960495, new DateTime(2010, 9, 19)));
            AgeGraph.Add(new IdAgePair(26069222, new DateTime(2010, 9, 22)));
            AgeGraph.Add(new IdAgePair(26156903, new DateTime(2010, 9, 25)));
            AgeGraph.Add(new IdAgePair(26189529, new DateTime(2010, 9, 26)));
            AgeGraph.Add(new IdAgePair(26251337, new DateTime(2010, 9, 28)));
            AgeGraph.Add(new IdAgePair(26375335, new DateTime(2010, 10, 2)));
            AgeGraph.Add(new IdAgePair(26463409, new DateTime(2010, 10, 5)));
            AgeGraph.Add(new IdAgePair(26567612, new DateTime(2010, 10, 9)));
            AgeGraph.Add(new IdAgePair(26695926, new DateTime(2010, 10, 13)));
            AgeGraph.Add(new IdAgePair(26893347, new DateTime(2010, 10, 20)));
            AgeGraph.Add(new IdAgePair(26893463, new DateTime(2010, 10, 21)));
            AgeGraph.Add(new IdAgePair(27085921, new DateTime(2010, 10, 28)));
            AgeGraph.Add(new IdAgePair(27170830, new DateTime(2010, 10, 31)));
            AgeGraph.Add(new IdAgePair(27248354, new DateTime(2010, 11, 2)));
            AgeGraph.Add(new IdAgePair(27496650, new DateTime(2010, 11, 10)));
            AgeGraph.Add(new IdAgePair(27598598, new DateTime(2010, 11, 14)));
            AgeGraph.Add(new IdAgePair(27817375, new DateTime(2010, 11, 22)));
            AgeGraph.Add(new IdAgePair(27987698, new DateTime(2010, 11, 28)));
            AgeGraph.Add(new IdAgePair(28109802, new DateTime(2010, 12, 2)));
            AgeGraph.Add(new IdAgePair(28158892, new DateTime(2010, 12, 4)));
            AgeGraph.Add(new IdAgePair(28291614, new DateTime(2010, 12, 9)));
            AgeGraph.Add(new IdAgePair(28359113, new DateTime(2010, 12, 12)));
            AgeGraph.Add(new IdAgePair(28463522, new DateTime(2010, 12, 16)));
            AgeGraph.Add(new IdAgePair(28678917, new DateTime(2010, 12, 27)));
            AgeGraph.Add(new IdAgePair(28815277, new DateTime(2011, 1, 3)));
            AgeGraph.Add(new IdAgePair(28866538, new DateTime(2011, 1, 5)));
            AgeGraph.Add(new IdAgePair(28953530, new DateTime(2011, 1, 9)));
            AgeGraph.Add(new IdAgePair(29008651, new DateTime(2011, 1, 11)));
            AgeGraph.Add(new IdAgePair(29125264, new DateTime(2011, 1, 15)));
            AgeGraph.Add(new IdAgePair(29141225, new DateTime(2011, 1, 16)));
            AgeGraph.Add(new IdAgePair(29332638, new DateTime(2011, 1, 22)));
            AgeGraph.Add(new IdAgePair(29371156, new DateTime(2011, 1, 24)));
            AgeGraph.Add(new IdAgePair(29519992, new DateTime(2011, 1, 30)));
            AgeGraph.Add(new IdAgePair(29628591, new DateTime(2011, 2, 2)));
            AgeGraph.Add(new IdAgePair(29628913, new DateTime(2011, 2, 3)));
            AgeGraph.Add(new IdAgePair(29725841, new DateTime(2011, 2, 6)));
            AgeGraph.Add(new IdAgePair(29784142, new DateTime(2011, 2, 8)));
            AgeGraph.Add(new IdAgePair(29811668, new DateTime(2011, 2, 9)));
            AgeGraph.Add(new IdAgePair(29813800, new DateTime(2011, 2, 10)));
            AgeGraph.Add(new IdAgePair(30242971, new DateTime(2011, 2, 25)));
            AgeGraph.Add(new IdAgePair(30394862, new DateTime(2011, 3, 2)));
            AgeGraph.Add(new IdAgePair(30711546, new DateTime(2011, 3, 14)));
            AgeGraph.Add(new IdAgePair(30934698, new DateTime(2011, 3, 22)));
            AgeGraph.Add(new IdAgePair(31060066, new DateTime(2011, 3, 27)));
            AgeGraph.Add(new IdAgePair(31292027, new DateTime(2011, 4, 5)));
            // The next row is 89 days later with 2255872 more IDs and nothing in between. IDs in
            // that range move roughly 25000 per estimated day, much slower than the weekly spacing
            // later in the table.
            AgeGraph.Add(new IdAgePair(33547899, new DateTime(2011, 7, 3)));
            AgeGraph.Add(new IdAgePair(34412820, new DateTime(2011, 8, 7)));
            AgeGraph.Add(new IdAgePair(35606734, new DateTime(2011, 9, 25)));
            AgeGraph.Add(new IdAgePair(35749274, new DateTime(2011, 10, 1)));
            AgeGraph.Add(new IdAgePair(35987445, new DateTime(2011, 10, 11)));
            AgeGraph.Add(new IdAgePair(36234302, new DateTime(2011, 10, 20)));
            AgeGraph.Add(new IdAgePair(36279164, new DateTime(2011, 10, 21)));
            AgeGraph.Add(new IdAgePair(36535126, new DateTime(2011, 11, 1)));
            AgeGraph.Add(new IdAgePair(37349886, new DateTime(2011, 12, 3)));
            AgeGraph.Add(new IdAgePair(37362434, new DateTime(2011, 12, 4)));
            AgeGraph.Add(new IdAgePair(38544446, new DateTime(2012, 1, 30)));
            AgeGraph.Add(new IdAgePair(38807011, new DateTime(2012, 2, 8)));
            AgeGraph.Add(new IdAgePair(39267832, new DateTime(2012, 2, 25)));
            AgeGraph.Add(new IdAgePair(39273216, new DateTime(2012, 2, 26)));
            AgeGraph.Add(new IdAgePair(39933855, new DateTime(2012, 3, 20)));
            AgeGraph.Add(new IdAgePair(40363621, new DateTime(2012, 4, 3)));
            AgeGraph.Add(new IdAgePair(41971633, new DateTime(2012, 5, 30)));
            AgeGraph.Add(new IdAgePair(42007458, new DateTime(2012, 5, 31)));
            AgeGraph.Add(new IdAgePair(42147864, new DateTime(2012, 6, 6)));
            AgeGraph.Add(new IdAgePair(42331420, new DateTime(2012, 6, 11)));
            AgeGraph.Add(new IdAgePair(42674791, new DateTime(2012, 6, 24)));
            AgeGraph.Add(new IdAgePair(42931195, new DateTime(2012, 7, 4)));
            AgeGraph.Add(new IdAgePair(44341863, new DateTime(2012, 8, 25)));
            AgeGraph.Add(new IdAgePair(44368249, new DateTime(2012, 8, 27)));
            AgeGraph.Add(new IdAgePair(44407597, new DateTime(2012, 8, 28)));
            AgeGraph.Add(new IdAgePair(44655938, new DateTime(2012, 9, 5)));
            AgeGraph.Add(new IdAgePair(44800367, new DateTime(2012, 9, 10)));
            AgeGraph.Add(new IdAgePair(44841648, new DateTime(2012, 9, 12)));
            AgeGraph.Add(new IdAgePair(44892306, new DateTime(2012, 9, 13)));
            AgeGraph.Add(new IdAgePair(45042590, new DateTime(2012, 9, 18)));
            AgeGraph.Add(new IdAgePair(45094182, new DateTime(2012, 9, 20)));
            AgeGraph.Add(new IdAgePair(45219982, new DateTime(2012, 9, 24)));
            AgeGraph.Add(new IdAgePair(45488103, new DateTime(2012, 10, 3)));
            AgeGraph.Add(new IdAgePair(45739641, new DateTime(2012, 10, 11)));
            AgeGraph.Add(new IdAgePair(46826310, new DateTime(2012, 11, 15)));
            AgeGraph.Add(new IdAgePair(46909029, new DateTime(2012, 11, 18)));
            AgeGraph.Add(new IdAgePair(47122171, new DateTime(2012, 11, 25)));
            AgeGraph.Add(new IdAgePair(47776884, new DateTime(2012, 12, 16)));
            AgeGraph.Add(new IdAgePair(48394600, new DateTime(2013, 1, 11)));
            AgeGraph.Add(new IdAgePair(48609657, new DateTime(2013, 1, 17)));
            AgeGraph.Add(new IdAgePair(48624829, new DateTime(2013, 1, 18)));
            AgeGraph.Add(new IdAgePair(48875175, new DateTime(2013, 1, 26)));
            AgeGraph.Add(new IdAgePair(49073061, new DateTime(2013, 2, 1)));
            AgeGraph.Add(new IdAgePair(49107200, new DateTime(2013, 2, 2)));
            AgeGraph.Add(new IdAgePair(49254706, new DateTime(2013, 2, 6)));
            AgeGraph.Add(new IdAgePair(49404704, new DateTime(2013, 2, 11)));
            AgeGraph.Add(new IdAgePair(49742853, new DateTime(2013, 2, 22)));
            AgeGraph.Add(new IdAgePair(49969091, new DateTime(2013, 3, 1)));
            AgeGraph.Add(new IdAgePair(50196899, new DateTime(2013, 3, 7)));
            AgeGraph.Add(new IdAgePair(50216846, new DateTime(2013, 3, 8)));
            AgeGraph.Add(new IdAgePair(50435943, new DateTime(2013, 3, 15)));
            AgeGraph.Add(new IdAgePair(50634528, new DateTime(2013, 3, 21)));
            AgeGraph.Add(new IdAgePair(50871582, new DateTime(2013, 3, 28)));
            AgeGraph.Add(new IdAgePair(51139897, new DateTime(2013, 4, 5)));
            AgeGraph.Add(new IdAgePair(51337274, new DateTime(2013, 4, 11)));
            AgeGraph.Add(new IdAgePair(51579499, new DateTime(2013, 4, 19)));
            AgeGraph.Add(new IdAgePair(51798468, new DateTime(2013, 4, 26)));
            AgeGraph.Add(new IdAgePair(52005344, new DateTime(2013, 5, 3)));
            AgeGraph.Add(new IdAgePair(52207554, new DateTime(2013, 5, 10)));
            AgeGraph.Add(new IdAgePair(52419023, new DateTime(2013, 5, 17)));
            AgeGraph.Add(new IdAgePair(52635324, new DateTime(2013, 5, 24)));
            AgeGraph.Add(new IdAgePair(52881400, new DateTime(2013, 6, 1)));
            AgeGraph.Add(new IdAgePair(53017786, new DateTime(2013, 6, 5)));
            AgeGraph.Add(new IdAgePair(53228126, new DateTime(2013, 6, 12)));
            AgeGraph.Add(new IdAgePair(53484968, new DateTime(2013, 6, 20)));
            AgeGraph.Add(new IdAgePair(53710763, new DateTime(2013, 6, 28)));
            AgeGraph.Add(new IdAgePair(53726827, new DateTime(2013, 6, 29)));
            AgeGraph.Add(new IdAgePair(53886078, new DateTime(2013, 7, 4)));
            AgeGraph.Add(new IdAgePair(54131251, new DateTime(2013, 7, 11)));
            AgeGraph.Add(new IdAgePair(54364522, new DateTime(2013, 7, 19)));
            AgeGraph.Add(new IdAgePair(54387369, new DateTime(2013, 7, 20)));
            AgeGraph.Add(new IdAgePair(54814520, new DateTime(2013, 8, 2)));
            AgeGraph.Add(new IdAgePair(54843272, new DateTime(2013, 8, 3)));
            AgeGraph.Add(new IdAgePair(55003918, new DateTime(2013, 8, 8)));
            AgeGraph.Add(new IdAgePair(55227544, new DateTime(2013, 8, 16)));
            AgeGraph.Add(new IdAgePair(55448444, new DateTime(2013, 8, 23)));
            AgeGraph.Add(new IdAgePair(55679469, new DateTime(2013, 8, 30)));
            AgeGraph.Add(new IdAgePair(55885167, new DateTime(2013, 9, 5)));
            AgeGraph.Add(new IdAgePair(56112208, new DateTime(2013, 9, 12)));
            AgeGraph.Add(new IdAgePair(56398339, new DateTime(2013, 9, 20)));
            AgeGraph.Add(new IdAgePair(56829186, new DateTime(2013, 10, 3)));
            AgeGraph.Add(new IdAgePair(57072178, new DateTime(2013, 10, 10)));
            AgeGraph.Add(new IdAgePair(57323251, new DateTime(2013, 10, 18)));
            AgeGraph.Add(new IdAgePair(57591594, new DateTime(2013, 10, 25)));
            AgeGraph.Add(new IdAgePair(57898888, new DateTime(2013, 11, 3)));
            AgeGraph.Add(new IdAgePair(58187125, new DateTime(2013, 11, 10)));
            AgeGraph.Add(new IdAgePair(58189625, new DateTime(2013, 11, 11)));
            AgeGraph.Add(new IdAgePair(58459004, new DateTime(2013, 11, 17)));
            AgeGraph.Add(new IdAgePair(58459635, new DateTime(2013, 11, 18)));
            AgeGraph.Add(new IdAgePair(58704595, new DateTime(2013, 11, 24)));
            AgeGraph.Add(new IdAgePair(58928557, new DateTime(2013, 11, 30)));
            AgeGraph.Add(new IdAgePair(58928995, new DateTime(2013, 12, 1)));
            AgeGraph.Add(new IdAgePair(59218463, new DateTime(2013, 12, 9)));
            AgeGraph.Add(new IdAgePair(60151032, new DateTime(2014, 1, 10)));
            AgeGraph.Add(new IdAgePair(60184410, new DateTime(2014, 1, 12)));
            AgeGraph.Add(new IdAgePair(60439362, new DateTime(2014, 1, 18)));
            AgeGraph.Add(new IdAgePair(60442322, new DateTime(2014, 1, 19)));
            AgeGraph.Add(new IdAgePair(60671276, new DateTime(2014, 1, 25)));
            AgeGraph.Add(new IdAgePair(60896655, new DateTime(2014, 1, 31)));
            AgeGraph.Add(new IdAgePair(61736450, new DateTime(2014, 2, 21)));
            AgeGraph.Add(new IdAgePair(62051337, new DateTime(2014, 3, 1)));
            AgeGraph.Add(new IdAgePair(62351845, new DateTime(2014, 3, 9)));
            AgeGraph.Add(new IdAgePair(62622161, new DateTime(2014, 3, 15)));
            AgeGraph.Add(new IdAgePair(62622487, new DateTime(2014, 3, 16)));
            AgeGraph.Add(new IdAgePair(62894092, new DateTime(2014, 3, 22)));
            AgeGraph.Add(new IdAgePair(63180573, new DateTime(2014, 3, 29)));
            AgeGraph.Add(new IdAgePair(63466840, new DateTime(2014, 4, 5)));
            AgeGraph.Add(new IdAgePair(63469155, new DateTime(2014, 4, 6)));
            AgeGraph.Add(new IdAgePair(63756443, new DateTime(2014, 4, 12)));
            AgeGraph.Add(new IdAgePair(63758829, new DateTime(2014, 4, 13)));
            AgeGraph.Add(new IdAgePair(64007023, new DateTime(2014, 4, 19)));
            AgeGraph.Add(new IdAgePair(64008333, new DateTime(2014, 4, 20)));
            AgeGraph.Add(new IdAgePair(64233274, new DateTime(2014, 4, 25)));
            AgeGraph.Add(new IdAgePair(64235265, new DateTime(2014, 4, 26)));
            AgeGraph.Add(new IdAgePair(64491438, new DateTime(2014, 5, 2)));
            AgeGraph.Add(new IdAgePair(64492515, new DateTime(2014, 5, 3)));
            AgeGraph.Add(new IdAgePair(64816211, new DateTime(2014, 5, 11)));
            AgeGraph.Add(new IdAgePair(65081784, new DateTime(2014, 5, 17)));
            AgeGraph.Add(new IdAgePair(65083853, new DateTime(2014, 5, 18)));
            AgeGraph.Add(new IdAgePair(65643766, new DateTime(2014, 6, 1)));
            AgeGraph.Add(new IdAgePair(65917180, new DateTime(2014, 6, 7)));
            AgeGraph.Add(new IdAgePair(66003990, new DateTime(2014, 6, 9)));
            AgeGraph.Add(new IdAgePair(66233373, new DateTime(2014, 6, 14)));
            AgeGraph.Add(new IdAgePair(66235297, new DateTime(2014, 6, 15)));
            AgeGraph.Add(new IdAgePair(66554696, new DateTime(2014, 6, 22)));
            AgeGraph.Add(new IdAgePair(66789191, new DateTime(2014, 6, 27)));
            AgeGraph.Add(new IdAgePair(67402272, new DateTime(2014, 7, 12)));
            AgeGraph.Add(new IdAgePair(67696198, new DateTime(2014, 7, 19)));
            AgeGraph.Add(new IdAgePair(67976173, new DateTime(2014, 7, 26)));
            AgeGraph.Add(new IdAgePair(68283032, new DateTime(2014, 8, 2)));
            AgeGraph.Add(new IdAgePair(68585009, new DateTime(2014, 8, 8)));
            AgeGraph.Add(new IdAgePair(68757854, new DateTime(2014, 8, 13)));
            AgeGraph.Add(new IdAgePair(69149233, new DateTime(2014, 8, 23)));
            AgeGraph.Add(new IdAgePair(69477391, new DateTime(2014, 8, 30)));
            AgeGraph.Add(new IdAgePair(70082706, new DateTime(2014, 9, 12)));
            AgeGraph.Add(new IdAgePair(70410961, new DateTime(2014, 9, 19)));
            AgeGraph.Add(new IdAgePair(70414202, new DateTime(2014, 9, 20)));
            AgeGraph.Add(new IdAgePair(70982762, new DateTime(2014, 10, 2)));
            AgeGraph.Add(new IdAgePair(71394489, new DateTime(2014, 10, 11)));
            AgeGraph.Add(new IdAgePair(71724811, new DateTime(2014, 10, 18)));
            AgeGraph.Add(new IdAgePair(72090975, new DateTime(2014, 10, 25)));
            AgeGraph.Add(new IdAgePair(72469060, new DateTime(2014, 11, 1)));
            AgeGraph.Add(new IdAgePair(72799378, new DateTime(2014, 11, 8)));
            AgeGraph.Add(new IdAgePair(73123683, new DateTime(2014, 11, 13)));
            AgeGraph.Add(new IdAgePair(73127135, new DateTime(2014, 11, 14)));
            AgeGraph.Add(new IdAgePair(73518460, new DateTime(2014, 11, 21)));
            AgeGraph.Add(new IdAgePair(73726382, new DateTime(2014, 11, 25)));
            AgeGraph.Add(new IdAgePair(73875415, new DateTime(2014, 11, 28)));
            AgeGraph.Add(new IdAgePair(74191303, new DateTime(2014, 12, 4)));
            AgeGraph.Add(new IdAgePair(76179247, new DateTime(2015, 1, 16)));
            AgeGraph.Add(new IdAgePair(76188081, new DateTime(2015, 1, 17)));
            AgeGraph.Add(new IdAgePair(76597780, new DateTime(2015, 1, 23)));
            AgeGraph.Add(new IdAgePair(76632860, new DateTime(2015, 1, 24)));
            AgeGraph.Add(new IdAgePair(77103838, new DateTime(2015, 1, 29)));
            AgeGraph.Add(new IdAgePair(77112593, new DateTime(2015, 1, 30)));
            AgeGraph.Add(new IdAgePair(77708629, new DateTime(2015, 2, 6)));
            AgeGraph.Add(new IdAgePair(78107014, new DateTime(2015, 2, 13)));
            AgeGraph.Add(new IdAgePair(78501312, new DateTime(2015, 2, 20)));
            AgeGraph.Add(new IdAgePair(78928189, new DateTime(2015, 2, 27)));
            AgeGraph.Add(new IdAgePair(79422330, new DateTime(2015, 3, 8)));
            AgeGraph.Add(new IdAgePair(79750676, new DateTime(2015, 3, 13)));
            AgeGraph.Add(new IdAgePair(80120321, new DateTime(2015, 3, 20)));
            AgeGraph.Add(new IdAgePair(80971331, new DateTime(2015, 4, 3)));
            AgeGraph.Add(new IdAgePair(80993695, new DateTime(2015, 4, 4)));
            AgeGraph.Add(new IdAgePair(81339239, new DateTime(2015, 4, 10)));
            AgeGraph.Add(new IdAgePair(81733589, new DateTime(2015, 4, 17)));
            AgeGraph.Add(new IdAgePair(82121700, new DateTime(2015, 4, 24)));
            AgeGraph.Add(new IdAgePair(82598958, new DateTime(2015, 5, 1)));
            AgeGraph.Add(new IdAgePair(83013066, new DateTime(2015, 5, 9)));
            AgeGraph.Add(new IdAgePair(83355962, new DateTime(2015, 5, 15)));
            AgeGraph.Add(new IdAgePair(83824044, new DateTime(2015, 5, 23)));
            AgeGraph.Add(new IdAgePair(84180918, new DateTime(2015, 5, 29)));
            AgeGraph.Add(new IdAgePair(84590688, new DateTime(2015, 6, 5)));
            AgeGraph.Add(new IdAgePair(84593630, new DateTime(2015, 6, 6)));
            AgeGraph.Add(new IdAgePair(84970762, new DateTime(2015, 6, 12)));
            AgeGraph.Add(new IdAgePair(84972284, new DateTime(2015, 6, 13)));
            AgeGraph.Add(new IdAgePair(85380153, new DateTime(2015, 6, 19)));
            AgeGraph.Add(new IdAgePair(86392300, new DateTime(2015, 7, 4)));
            AgeGraph.Add(new IdAgePair(86854490, new DateTime(2015, 7, 11)));
            AgeGraph.Add(new IdAgePair(87239058, new DateTime(2015, 7, 16)));
            AgeGraph.Add(new IdAgePair(87246353, new DateTime(2015, 7, 17)));
            AgeGraph.Add(new IdAgePair(87683273, new DateTime(2015, 7, 23)));
            AgeGraph.Add(new IdAgePair(87685452, new DateTime(2015, 7, 24)));
            AgeGraph.Add(new IdAgePair(88134076, new DateTime(2015, 7, 30)));
            AgeGraph.Add(new IdAgePair(88699765, new DateTime(2015, 8, 7)));
            AgeGraph.Add(new IdAgePair(89086517, new DateTime(2015, 8, 14)));
            AgeGraph.Add(new IdAgePair(90092106, new DateTime(2015, 8, 28)));
            AgeGraph.Add(new IdAgePair(90191953, new DateTime(2015, 8, 29)));
            AgeGraph.Add(new IdAgePair(90612204, new DateTime(2015, 9, 4)));
            AgeGraph.Add(new IdAgePair(91104125, new DateTime(2015, 9, 11)));
            AgeGraph.Add(new IdAgePair(91606548, new DateTime(2015, 9, 18)));
            AgeGraph.Add(new IdAgePair(92118429, new DateTime(2015, 9, 25)));
            AgeGraph.Add(new IdAgePair(92620286, new DateTime(2015, 10, 1)));
            AgeGraph.Add(new IdAgePair(93177830, new DateTime(2015, 10, 9)));
            AgeGraph.Add(new IdAgePair(93673641, new DateTime(2015, 10, 16)));
            AgeGraph.Add(new IdAgePair(94204750, new DateTime(2015, 10, 23)));
            AgeGraph.Add(new IdAgePair(94686144, new DateTime(2015, 10, 29)));
            AgeGraph.Add(new IdAgePair(95268619, new DateTime(2015, 11, 6)));
            AgeGraph.Add(new IdAgePair(95790987, new DateTime(2015, 11, 13)));
            AgeGraph.Add(new IdAgePair(96322744, new DateTime(2015, 11, 20)));
            AgeGraph.Add(new IdAgePair(96809320, new DateTime(2015, 11, 27)));
            // A 42-day span from the row above ends here. The IDs in between get days by
            // straight-line interpolation across those six weeks.
            AgeGraph.Add(new IdAgePair(99595031, new DateTime(2016, 1, 8)));
            AgeGraph.Add(new IdAgePair(100216387, new DateTime(2016, 1, 15)));
            AgeGraph.Add(new IdAgePair(100777593, new DateTime(2016, 1, 22)));
            AgeGraph.Add(new IdAgePair(101351658, new DateTime(2016, 1, 29)));
            AgeGraph.Add(new IdAgePair(101960004, new DateTime(2016, 2, 5)));
            AgeGraph.Add(new IdAgePair(102566196, new DateTime(2016, 2, 12)));
            AgeGraph.Add(new IdAgePair(103151116, new DateTime(2016, 2, 19)));
            AgeGraph.Add(new IdAgePair(103800491, new DateTime(2016, 2, 26)));
            AgeGraph.Add(new IdAgePair(104449917, new DateTime(2016, 3, 4)));
            AgeGraph.Add(new IdAgePair(105061520, new DateTime(2016, 3, 11)));
            AgeGraph.Add(new IdAgePair(105656893, new DateTime(2016, 3, 18)));
            AgeGraph.Add(new IdAgePair(106258323, new DateTime(2016, 3, 25)));
            AgeGraph.Add(new IdAgePair(106834681, new DateTime(2016, 4, 1)));
            AgeGraph.Add(new IdAgePair(107487704, new DateTime(2016, 4, 8)));
            AgeGraph.Add(new IdAgePair(108091507, new DateTime(2016, 4, 15)));
            AgeGraph.Add(new IdAgePair(108672042, new DateTime(2016, 4, 22)));
            AgeGraph.Add(new IdAgePair(109278525, new DateTime(2016, 4, 29)));
            AgeGraph.Add(new IdAgePair(109828392, new DateTime(2016, 5, 6)));
            AgeGraph.Add(new IdAgePair(110475919, new DateTime(2016, 5, 13)));
            AgeGraph.Add(new IdAgePair(111121944, new DateTime(2016, 5, 20)));
            AgeGraph.Add(new IdAgePair(111738438, new DateTime(2016, 5, 27)));
            AgeGraph.Add(new IdAgePair(112350532, new DateTime(2016, 6, 3)));
            AgeGraph.Add(new IdAgePair(113019336, new DateTime(2016, 6, 10)));
            AgeGraph.Add(new IdAgePair(113648166, new DateTime(2016, 6, 16)));
            AgeGraph.Add(new IdAgePair(113661887, new DateTime(2016, 6, 17)));
            AgeGraph.Add(new IdAgePair(114200572, new DateTime(2016, 6, 24)));
            AgeGraph.Add(new IdAgePair(114743694, new DateTime(2016, 7, 1)));
            AgeGraph.Add(new IdAgePair(115265528, new DateTime(2016, 7, 7)));
            AgeGraph.Add(new IdAgePair(115831318, new DateTime(2016, 7, 14)));
            AgeGraph.Add(new IdAgePair(116362659, new DateTime(2016, 7, 22)));
            AgeGraph.Add(new IdAgePair(116907996, new DateTime(2016, 7, 29)));
            AgeGraph.Add(new IdAgePair(117493380, new DateTime(2016, 8, 5)));
            AgeGraph.Add(new IdAgePair(118027017, new DateTime(2016, 8, 12)));
            AgeGraph.Add(new IdAgePair(118589362, new DateTime(2016, 8, 19)));
            AgeGraph.Add(new IdAgePair(119106309, new DateTime(2016, 8, 26)));
            AgeGraph.Add(new IdAgePair(119663231, new DateTime(2016, 9, 2)));
            AgeGraph.Add(new IdAgePair(120214922, new DateTime(2016, 9, 8)));
            AgeGraph.Add(new IdAgePair(120832515, new DateTime(2016, 9, 15)));
            AgeGraph.Add(new IdAgePair(120833359, new DateTime(2016, 9, 16)));
            AgeGraph.Add(new IdAgePair(121507160, new DateTime(2016, 9, 22)));
            AgeGraph.Add(new IdAgePair(121507420, new DateTime(2016, 9, 23)));
            AgeGraph.Add(new IdAgePair(122260575, new DateTime(2016, 9, 30)));
            AgeGraph.Add(new IdAgePair(122911822, new DateTime(2016, 10, 7)));
            AgeGraph.Add(new IdAgePair(123597993, new DateTime(2016, 10, 14)));
            AgeGraph.Add(new IdAgePair(124299142, new DateTime(2016, 10, 21)));
            AgeGraph.Add(new IdAgePair(125052753, new DateTime(2016, 10, 27)));
            AgeGraph.Add(new IdAgePair(125777686, new DateTime(2016, 11, 4)));
            AgeGraph.Add(new IdAgePair(126589604, new DateTime(2016, 11, 10)));
            AgeGraph.Add(new IdAgePair(126592822, new DateTime(2016, 11, 11)));
            AgeGraph.Add(new IdAgePair(127360522, new DateTime(2016, 11, 18)));
            AgeGraph.Add(new IdAgePair(128155101, new DateTime(2016, 11, 25)));
            AgeGraph.Add(new IdAgePair(128940997, new DateTime(2016, 12, 2)));
            // This row follows a 41-day gap from the row above, across which the IDs rose by
            // 4200810. The rows after it are close together again, about a day or a week apart.
            AgeGraph.Add(new IdAgePair(133141807, new DateTime(2017, 1, 12)));
            AgeGraph.Add(new IdAgePair(133161187, new DateTime(2017, 1, 13)));
            AgeGraph.Add(new IdAgePair(133287930, new DateTime(2017, 1, 14)));
            AgeGraph.Add(new IdAgePair(133980418, new DateTime(2017, 1, 20)));
            AgeGraph.Add(new IdAgePair(134109924, new DateTime(2017, 1, 21)));
            AgeGraph.Add(new IdAgePair(134665660, new DateTime(2017, 1, 25)));
            AgeGraph.Add(new IdAgePair(134788285, new DateTime(2017, 1, 26)));
            AgeGraph.Add(new IdAgePair(134808450, new DateTime(2017, 1, 27)));
            AgeGraph.Add(new IdAgePair(135634400, new DateTime(2017, 2, 2)));
            AgeGraph.Add(new IdAgePair(135650496, new DateTime(2017, 2, 3)));
            AgeGraph.Add(new IdAgePair(135865098, new DateTime(2017, 2, 4)));
            AgeGraph.Add(new IdAgePair(135882372, new DateTime(2017, 2, 5)));
            AgeGraph.Add(new IdAgePair(136509682, new DateTime(2017, 2, 10)));
            AgeGraph.Add(new IdAgePair(137409853, new DateTime(2017, 2, 17)));
            AgeGraph.Add(new IdAgePair(138292789, new DateTime(2017, 2, 24)));
            AgeGraph.Add(new IdAgePair(139177732, new DateTime(2017, 3, 3)));
            AgeGraph.Add(new IdAgePair(139999016, new DateTime(2017, 3, 9)));
            AgeGraph.Add(new IdAgePair(140979934, new DateTime(2017, 3, 17)));
            AgeGraph.Add(new IdAgePair(141818751, new DateTime(2017, 3, 24)));
            AgeGraph.Add(new IdAgePair(144432031, new DateTime(2017, 4, 14)));
            AgeGraph.Add(new IdAgePair(145199176, new DateTime(2017, 4, 21)));
            AgeGraph.Add(new IdAgePair(146203220, new DateTime(2017, 4, 28)));
            AgeGraph.Add(new IdAgePair(151315890, new DateTime(2017, 5, 11)));
            AgeGraph.Add(new IdAgePair(151595851, new DateTime(2017, 5, 12)));
            AgeGraph.Add(new IdAgePair(157923961, new DateTime(2017, 6, 1)));
            AgeGraph.Add(new IdAgePair(157926692, new DateTime(2017, 6, 2)));
            AgeGraph.Add(new IdAgePair(158948401, new DateTime(2017, 6, 9)));
            AgeGraph.Add(new IdAgePair(159798905, new DateTime(2017, 6, 16)));
            AgeGraph.Add(new IdAgePair(161924345, new DateTime(2017, 6, 23)));
            AgeGraph.Add(new IdAgePair(162682898, new DateTime(2017, 6, 29)));
            AgeGraph.Add(new IdAgePair(162683267, new DateTime(2017, 6, 30)));
            AgeGraph.Add(new IdAgePair(163418791, new DateTime(2017, 7, 7)));
            AgeGraph.Add(new IdAgePair(164232934, new DateTime(2017, 7, 14)));
            AgeGraph.Add(new IdAgePair(165047437, new DateTime(2017, 7, 21)));
            AgeGraph.Add(new IdAgePair(165169719, new DateTime(2017, 7, 22)));
            AgeGraph.Add(new IdAgePair(165904247, new DateTime(2017, 7, 28)));
            AgeGraph.Add(new IdAgePair(167406276, new DateTime(2017, 8, 10)));
            AgeGraph.Add(new IdAgePair(168291562, new DateTime(2017, 8, 18)));
            AgeGraph.Add(new IdAgePair(169084116, new DateTime(2017, 8, 25)));
            AgeGraph.Add(new IdAgePair(169883132, new DateTime(2017, 9, 1)));
            AgeGraph.Add(new IdAgePair(170793528, new DateTime(2017, 9, 8)));
            AgeGraph.Add(new IdAgePair(171686605, new DateTime(2017, 9, 15)));
            AgeGraph.Add(new IdAgePair(172902985, new DateTime(2017, 9, 22)));
            AgeGraph.Add(new IdAgePair(174672053, new DateTime(2017, 9, 29)));
            AgeGraph.Add(new IdAgePair(175556035, new DateTime(2017, 10, 6)));
            AgeGraph.Add(new IdAgePair(176468454, new DateTime(2017, 10, 13)));
            AgeGraph.Add(new IdAgePair(177349359, new DateTime(2017, 10, 20)));
            AgeGraph.Add(new IdAgePair(178288352, new DateTime(2017, 10, 27)));
            AgeGraph.Add(new IdAgePair(179231387, new DateTime(2017, 11, 3)));
            AgeGraph.Add(new IdAgePair(181138106, new DateTime(2017, 11, 17)));
            AgeGraph.Add(new IdAgePair(182041138, new DateTime(2017, 11, 24)));
            AgeGraph.Add(new IdAgePair(182999262, new DateTime(2017, 12, 1)));
            AgeGraph.Add(new IdAgePair(183067188, new DateTime(2017, 12, 2)));
            AgeGraph.Add(new IdAgePair(184801755, new DateTime(2017, 12, 15)));
            AgeGraph.Add(new IdAgePair(187883002, new DateTime(2018, 1, 12)));
            AgeGraph.Add(new IdAgePair(188830380, new DateTime(2018, 1, 19)));
            AgeGraph.Add(new IdAgePair(189763457, new DateTime(2018, 1, 26)));
            AgeGraph.Add(new IdAgePair(190693099, new DateTime(2018, 2, 2)));
            AgeGraph.Add(new IdAgePair(191587041, new DateTime(2018, 2, 9)));
            AgeGraph.Add(new IdAgePair(192551339, new DateTime(2018, 2, 16)));
            AgeGraph.Add(new IdAgePair(193523921, new DateTime(2018, 2, 23)));
            AgeGraph.Add(new IdAgePair(194541826, new DateTime(2018, 3, 2)));
            AgeGraph.Add(new IdAgePair(195569139, new DateTime(2018, 3, 9)));
            AgeGraph.Add(new IdAgePair(198552106, new DateTime(2018, 3, 30)));
            AgeGraph.Add(new IdAgePair(199514641, new DateTime(2018, 4, 6)));
            AgeGraph.Add(new IdAgePair(200482927, new DateTime(2018, 4, 13)));
            AgeGraph.Add(new IdAgePair(201456505, new DateTime(2018, 4, 20)));
            AgeGraph.Add(new IdAgePair(202432048, new DateTime(2018, 4, 27)));
            AgeGraph.Add(new IdAgePair(203480389, new DateTime(2018, 5, 4)));
            AgeGraph.Add(new IdAgePair(204468504, new DateTime(2018, 5, 11)));
            AgeGraph.Add(new IdAgePair(205601137, new DateTime(2018, 5, 19)));
            AgeGraph.Add(new IdAgePair(206494291, new DateTime(2018, 5, 25)));
            AgeGraph.Add(new IdAgePair(207358293, new DateTime(2018, 6, 1)));
            AgeGraph.Add(new IdAgePair(208327029, new DateTime(2018, 6, 8)));
            AgeGraph.Add(new IdAgePair(209445859, new DateTime(2018, 6, 16)));
            AgeGraph.Add(new IdAgePair(210283501, new DateTime(2018, 6, 22)));
            AgeGraph.Add(new IdAgePair(211321363, new DateTime(2018, 6, 29)));
            // The next row is 35 days later with no anchor in between. Estimates for IDs in that
            // stretch rest on one straight line from this row to that one.
            AgeGraph.Add(new IdAgePair(216285602, new DateTime(2018, 8, 3)));
            AgeGraph.Add(new IdAgePair(217366882, new DateTime(2018, 8, 10)));
            AgeGraph.Add(new IdAgePair(218388871, new DateTime(2018, 8, 17)));
            AgeGraph.Add(new IdAgePair(219409231, new DateTime(2018, 8, 24)));
            AgeGraph.Add(new IdAgePair(220178552, new DateTime(2018, 8, 30)));
            AgeGraph.Add(new IdAgePair(221374329, new DateTime(2018, 9, 7)));
            AgeGraph.Add(new IdAgePair(222404353, new DateTime(2018, 9, 14)));
            AgeGraph.Add(new IdAgePair(223719104, new DateTime(2018, 9, 21)));
            AgeGraph.Add(new IdAgePair(224941016, new DateTime(2018, 9, 28)));
            AgeGraph.Add(new IdAgePair(226035433, new DateTime(2018, 10, 5)));
            AgeGraph.Add(new IdAgePair(227412528, new DateTime(2018, 10, 12)));
            AgeGraph.Add(new IdAgePair(228484620, new DateTime(2018, 10, 18)));
            AgeGraph.Add(new IdAgePair(228601415, new DateTime(2018, 10, 19)));
            AgeGraph.Add(new IdAgePair(229809306, new DateTime(2018, 10, 25)));
            AgeGraph.Add(new IdAgePair(229923516, new DateTime(2018, 10, 26)));
            AgeGraph.Add(new IdAgePair(235033612, new DateTime(2018, 11, 22)));
            AgeGraph.Add(new IdAgePair(237771055, new DateTime(2018, 12, 7)));
            AgeGraph.Add(new IdAgePair(242981786, new DateTime(2019, 1, 11)));
            // The rows from here on jump about a year each. The step from the row above to this
            // one adds 82033642 IDs, and each later step adds more. Estimates for these ranges are
            // one straight line per year-long gap.
            AgeGraph.Add(new IdAgePair(325015428, new DateTime(2020, 2, 25)));
            AgeGraph.Add(new IdAgePair(409535691, new DateTime(2021, 2, 3)));
            AgeGraph.Add(new IdAgePair(479230741, new DateTime(2022, 1, 10)));
            // Also above int.MaxValue, so it is a uint literal widened to long. IDs beyond it
            // clamp to this row's age, which is negative if the date is still ahead of the clock
            // when the Init runs.
            AgeGraph.Add(new IdAgePair(2520033169, new DateTime(2024, 9, 21)));
        }

        /// <summary>
        /// Fills AgeGraph with the third fixed table, all of whose IDs stay below int.MaxValue. Its
        /// early rows are close together in ID but uneven in days, so small ID differences there
        /// can mean large date differences.
        /// </summary>
        public static void Init123RFAgeGraph()
        {
            // Same reset as in the other Init methods: the list is emptied so only the rows below,
            // in their ascending order, remain.
            AgeGraph.Clear();
            // Lowest anchor here. ID 1000, for example, fails the first range check in
            // GetFileAgeById and gets this row's age unchanged.
            AgeGraph.Add(new IdAgePair(6495537, new DateTime(2010, 2, 28)));
            AgeGraph.Add(new IdAgePair(6568335, new DateTime(2010, 3, 5)));
            AgeGraph.Add(new IdAgePair(6585717, new DateTime(2010, 3, 9)));
            // Worked example with this row and the one above: 14 IDs and 4 days apart. ID 6585724
            // gives Perc 7/14 = 0.5, times -4 is -2, so its age is two less than the row above.
            // That puts it two days after that row's date.
            AgeGraph.Add(new IdAgePair(6585731, new DateTime(2010, 3, 13)));
            AgeGraph.Add(new IdAgePair(6610890, new DateTime(2010, 3, 15)));
            AgeGraph.Add(new IdAgePair(6610898, new DateTime(2010, 3, 17)));
            AgeGraph.Add(new IdAgePair(6628642, new DateTime(2010, 3, 18)));
            AgeGraph.Add(new IdAgePair(6628693, new DateTime(2010, 3, 19)));
            AgeGraph.Add(new IdAgePair(6628784, new DateTime(2010, 3, 20)));
            AgeGraph.Add(new IdAgePair(6628838, new DateTime(2010, 3, 21)));
            AgeGraph.Add(new IdAgePair(6675196, new DateTime(2010, 3, 22)));
            AgeGraph.Add(new IdAgePair(6675206, new DateTime(2010, 3, 24)));
            AgeGraph.Add(new IdAgePair(6675225, new DateTime(2010, 3, 25)));
            AgeGraph.Add(new IdAgePair(6675233, new DateTime(2010, 3, 27)));
            AgeGraph.Add(new IdAgePair(6675247, new DateTime(2010, 3, 28)));
            AgeGraph.Add(new IdAgePair(6675256, new DateTime(2010, 3, 29)));
            AgeGraph.Add(new IdAgePair(6704795, new DateTime(2010, 3, 30)));
            AgeGraph.Add(new IdAgePair(6704805, new DateTime(2010, 3, 31)));
            AgeGraph.Add(new IdAgePair(6875508, new DateTime(2010, 4, 1)));
            // This row and the one above differ by 2 IDs but by 26 days. ID 6875509 gives Perc 0.5
            // and half of -26, so its age is 13 less than the 6875508 row, 13 days after that
            // row's date.
            AgeGraph.Add(new IdAgePair(6875510, new DateTime(2010, 4, 27)));
            AgeGraph.Add(new IdAgePair(6875525, new DateTime(2010, 4, 29)));
            AgeGraph.Add(new IdAgePair(6938180, new DateTime(2010, 4, 30)));
            AgeGraph.Add(new IdAgePair(6938252, new DateTime(2010, 5, 10)));
            // A jump of 33482214 IDs over nine days from the row above. Every ID in that range
            // maps to a day inside that short window.
            AgeGraph.Add(new IdAgePair(40420466, new DateTime(2010, 5, 19)));
            AgeGraph.Add(new IdAgePair(41099587, new DateTime(2010, 12, 27)));
            // From the row above to this one, 71704055 IDs span about a year and a half. The rows
            // after it then advance only a few IDs at a time while the dates advance by weeks or
            // years.
            AgeGraph.Add(new IdAgePair(112803642, new DateTime(2012, 8, 1)));
            // Worked example with the row above: 12 IDs and 1025 days apart. ID 112803648 gives
            // Perc 0.5, and 0.5 times -1025 is the tie -512.5, which Convert.ToInt32 rounds to the
            // even -512. The age is that of 112803642 minus 512, so 512 days after that row's
            // date.
            AgeGraph.Add(new IdAgePair(112803654, new DateTime(2015, 5, 23)));
            AgeGraph.Add(new IdAgePair(112803665, new DateTime(2015, 5, 25)));
            AgeGraph.Add(new IdAgePair(112803692, new DateTime(2015, 5, 28)));
            AgeGraph.Add(new IdAgePair(112803719, new DateTime(2015, 6, 5)));
            AgeGraph.Add(new IdAgePair(112803744, new DateTime(2015, 6, 12)));
            AgeGraph.Add(new IdAgePair(112803761, new DateTime(2015, 6, 18)));
            AgeGraph.Add(new IdAgePair(112803769, new DateTime(2015, 7, 3)));
            AgeGraph.Add(new IdAgePair(112803771, new DateTime(2016, 8, 12)));
            // 112803771 and 112803772 are consecutive integers, so no ID falls strictly between
            // them. Looking up 112803772 stops the scan here with Perc exactly 1 and returns this
            // row's age. Looking up 112803771 returns the previous row's age the same way, one row
            // earlier.
            AgeGraph.Add(new IdAgePair(112803772, new DateTime(2017, 7, 27)));
            AgeGraph.Add(new IdAgePair(112803912, new DateTime(2018, 10, 1)));
            AgeGraph.Add(new IdAgePair(114396354, new DateTime(2018, 11, 2)));
            AgeGraph.Add(new IdAgePair(115651743, new DateTime(2019, 1, 10)));
            AgeGraph.Add(new IdAgePair(115652492, new DateTime(2019, 1, 11)));
            AgeGraph.Add(new IdAgePair(115652904, new DateTime(2019, 1, 18)));
            AgeGraph.Add(new IdAgePair(116478964, new DateTime(2019, 1, 25)));
            AgeGraph.Add(new IdAgePair(117885131, new DateTime(2019, 2, 1)));
            AgeGraph.Add(new IdAgePair(117941605, new DateTime(2019, 3, 1)));
            AgeGraph.Add(new IdAgePair(117941684, new DateTime(2019, 3, 2)));
            AgeGraph.Add(new IdAgePair(118831305, new DateTime(2019, 3, 8)));
            AgeGraph.Add(new IdAgePair(119265076, new DateTime(2019, 3, 16)));
            AgeGraph.Add(new IdAgePair(120362083, new DateTime(2019, 4, 5)));
            AgeGraph.Add(new IdAgePair(120820987, new DateTime(2019, 4, 13)));
            AgeGraph.Add(new IdAgePair(121141150, new DateTime(2019, 4, 20)));
            AgeGraph.Add(new IdAgePair(121526396, new DateTime(2019, 4, 26)));
            AgeGraph.Add(new IdAgePair(121987568, new DateTime(2019, 5, 3)));
            AgeGraph.Add(new IdAgePair(122654825, new DateTime(2019, 5, 10)));
            AgeGraph.Add(new IdAgePair(122994377, new DateTime(2019, 5, 16)));
            AgeGraph.Add(new IdAgePair(122995465, new DateTime(2019, 5, 17)));
            AgeGraph.Add(new IdAgePair(123451090, new DateTime(2019, 5, 24)));
            // Another pair of consecutive IDs one day apart. 123451091 resolves exactly to this
            // row's age, and 123451090 exactly to the row above.
            AgeGraph.Add(new IdAgePair(123451091, new DateTime(2019, 5, 25)));
            AgeGraph.Add(new IdAgePair(124799764, new DateTime(2019, 5, 31)));
            AgeGraph.Add(new IdAgePair(125323181, new DateTime(2019, 6, 21)));
            AgeGraph.Add(new IdAgePair(127009875, new DateTime(2019, 7, 13)));
            AgeGraph.Add(new IdAgePair(127010129, new DateTime(2019, 7, 14)));
            AgeGraph.Add(new IdAgePair(128086279, new DateTime(2019, 7, 26)));
            AgeGraph.Add(new IdAgePair(128593546, new DateTime(2019, 8, 1)));
            AgeGraph.Add(new IdAgePair(128600370, new DateTime(2019, 8, 15)));
            AgeGraph.Add(new IdAgePair(129110948, new DateTime(2019, 8, 23)));
            AgeGraph.Add(new IdAgePair(129217499, new DateTime(2019, 8, 30)));
            AgeGraph.Add(new IdAgePair(129803375, new DateTime(2019, 9, 1)));
            AgeGraph.Add(new IdAgePair(130273646, new DateTime(2019, 9, 20)));
            AgeGraph.Add(new IdAgePair(130637433, new DateTime(2019, 9, 27)));
            AgeGraph.Add(new IdAgePair(130976247, new DateTime(2019, 10, 4)));
            AgeGraph.Add(new IdAgePair(131390985, new DateTime(2019, 10, 11)));
            AgeGraph.Add(new IdAgePair(132236264, new DateTime(2019, 10, 18)));
            AgeGraph.Add(new IdAgePair(132701123, new DateTime(2019, 10, 25)));
            AgeGraph.Add(new IdAgePair(132701549, new DateTime(2019, 10, 26)));
            AgeGraph.Add(new IdAgePair(133291645, new DateTime(2019, 11, 2)));
            AgeGraph.Add(new IdAgePair(133516407, new DateTime(2019, 11, 8)));
            AgeGraph.Add(new IdAgePair(133773867, new DateTime(2019, 11, 15)));
            AgeGraph.Add(new IdAgePair(134307353, new DateTime(2019, 11, 22)));
            AgeGraph.Add(new IdAgePair(134944906, new DateTime(2019, 11, 29)));
            AgeGraph.Add(new IdAgePair(135817207, new DateTime(2019, 12, 13)));
            AgeGraph.Add(new IdAgePair(137694560, new DateTime(2020, 1, 9)));
            AgeGraph.Add(new IdAgePair(137694600, new DateTime(2020, 1, 10)));
            AgeGraph.Add(new IdAgePair(138162868, new DateTime(2020, 1, 17)));
            AgeGraph.Add(new IdAgePair(140394237, new DateTime(2020, 2, 7)));
            AgeGraph.Add(new IdAgePair(140394871, new DateTime(2020, 2, 14)));
            AgeGraph.Add(new IdAgePair(140753816, new DateTime(2020, 2, 21)));
            AgeGraph.Add(new IdAgePair(141654621, new DateTime(2020, 3, 1)));
            AgeGraph.Add(new IdAgePair(141989232, new DateTime(2020, 3, 6)));
            AgeGraph.Add(new IdAgePair(142570256, new DateTime(2020, 3, 13)));
            AgeGraph.Add(new IdAgePair(142707192, new DateTime(2020, 3, 20)));
            AgeGraph.Add(new IdAgePair(143301607, new DateTime(2020, 3, 27)));
            AgeGraph.Add(new IdAgePair(143851779, new DateTime(2020, 4, 3)));
            AgeGraph.Add(new IdAgePair(143851782, new DateTime(2020, 4, 6)));
            AgeGraph.Add(new IdAgePair(144312549, new DateTime(2020, 4, 10)));
            AgeGraph.Add(new IdAgePair(145152592, new DateTime(2020, 4, 17)));
            AgeGraph.Add(new IdAgePair(145536783, new DateTime(2020, 4, 24)));
            AgeGraph.Add(new IdAgePair(145993709, new DateTime(2020, 5, 1)));
            AgeGraph.Add(new IdAgePair(145993783, new DateTime(2020, 5, 6)));
            AgeGraph.Add(new IdAgePair(146440452, new DateTime(2020, 5, 8)));
            AgeGraph.Add(new IdAgePair(146504184, new DateTime(2020, 5, 13)));
            AgeGraph.Add(new IdAgePair(146983314, new DateTime(2020, 5, 14)));
            AgeGraph.Add(new IdAgePair(147576152, new DateTime(2020, 5, 21)));
            AgeGraph.Add(new IdAgePair(148506783, new DateTime(2020, 6, 5)));
            AgeGraph.Add(new IdAgePair(148518326, new DateTime(2020, 6, 10)));
            AgeGraph.Add(new IdAgePair(149270560, new DateTime(2020, 6, 13)));
            AgeGraph.Add(new IdAgePair(149348786, new DateTime(2020, 6, 18)));
            AgeGraph.Add(new IdAgePair(150185283, new DateTime(2020, 6, 26)));
            AgeGraph.Add(new IdAgePair(150193388, new DateTime(2020, 7, 1)));
            AgeGraph.Add(new IdAgePair(150550412, new DateTime(2020, 7, 5)));
            AgeGraph.Add(new IdAgePair(150768253, new DateTime(2020, 7, 9)));
            AgeGraph.Add(new IdAgePair(151320072, new DateTime(2020, 7, 27)));
            AgeGraph.Add(new IdAgePair(152818516, new DateTime(2020, 8, 8)));
            AgeGraph.Add(new IdAgePair(153215266, new DateTime(2020, 8, 13)));
            // The row above to this one spans about six months, and the step to the last row about
            // eleven more. IDs in these ranges are estimated from one line per gap.
            AgeGraph.Add(new IdAgePair(162798561, new DateTime(2021, 2, 3)));
            // Highest anchor of this table. Every ID above 180079408 clamps to this row's age.
            AgeGraph.Add(new IdAgePair(180079408, new DateTime(2022, 1, 11)));
        }

        /// <summary>
        /// Returns an estimated age in days for an ID from whichever table is loaded. IDs outside
        /// the table's range are clamped; otherwise it finds the first row whose ID is not below
        /// the target and interpolates linearly between that row and the one before. An Init must
        /// run first: on an empty list AgeGraph[0] throws ArgumentOutOfRangeException. At least two
        /// rows with strictly ascending IDs keep idx inside the list and the divisor above zero.
        /// </summary>
        public static int GetFileAgeById(long Id)
        {
            // IDs below the lowest anchor are not extrapolated. They all get the oldest age in the
            // table, so an ID far below the range and one just below it return the same value.
            if (Id < AgeGraph[0].Id)
                return AgeGraph[0].Age;
            // IDs above the highest anchor get its age, however far above they are. After these
            // two checks the target lies between the first and last IDs inclusive, so the scan
            // below finds a bracketing pair.
            if (Id > AgeGraph[AgeGraph.Count() - 1].Id)
                return AgeGraph[AgeGraph.Count() - 1].Age;

            // Starts at 1 so that idx - 1 is always a valid row. An ID equal to the first anchor
            // stops the scan at once and is then handled with Perc 0.
            int idx = 1;
            // Moves past every row whose ID is below the target and stops at the first one equal
            // or above it. The idx < Count - 1 guard caps idx at the last row. The scan starts
            // from the front on every call, so its cost grows with the length of the loaded table.
            while ((Id > AgeGraph[idx].Id) && (idx < AgeGraph.Count() - 1))
            {
                idx++;
            }

            // idx1 is the last row below the target (or equal to it, when the target is the first
            // ID) and idx2 the first row at or above it. The target therefore lies between their
            // IDs, which keeps Perc between 0 and 1.
            int idx1 = idx - 1;
            int idx2 = idx;

            // Perc is how far the target lies from idx1 toward idx2. Both differences are taken in
            // long before conversion, so IDs the size of 3603975763 lose no precision in the
            // subtraction, and only the small differences become float. Example with rows 6628693
            // and 6628784: ID 6628700 gives 7/91, about 0.077.
            float Perc = Convert.ToSingle((Id - AgeGraph[idx1].Id)) / (AgeGraph[idx2].Id - AgeGraph[idx1].Id);
            // Adds the rounded share of the age change to the older row's age; the change is
            // negative because newer rows are younger. Convert.ToInt32 rounds a float to the
            // nearest integer, and a tie to the even one. The example above gives 0.077 times -1,
            // which rounds to 0, so the age of the 6628693 row. An ID equal to idx2 gives Perc 1
            // and exactly idx2's age.
            return AgeGraph[idx1].Age + Convert.ToInt32(Perc * (AgeGraph[idx2].Age - AgeGraph[idx1].Age));
        }

        /// <summary>
        /// Turns the interpolated age back into a date by stepping back from the current clock. It
        /// reads AgeGraph through GetFileAgeById and so has the same preconditions: an Init must
        /// have run, with at least two ascending rows.
        /// </summary>
        public static DateTime GetFileDateById(long Id)
        {
            int Age = GetFileAgeById(Id);
            // The result keeps the current time of day instead of midnight, so callers comparing
            // days should take its Date. If the Init ran on an earlier day, each day since then
            // moves the result one day later, because the age was fixed at Init time while Now has
            // moved on.
            return DateTime.Now.AddDays(-Age);
        }

        /// <summary>
        /// Builds a new anchor table from a Database instead of reading one. It picks the files of
        /// one agency, optionally of one type, keeps the largest file ID for each upload day, and
        /// writes the rows whose IDs rise, oldest day first, as statements in the same Add(new
        /// IdAgePair(...)) form the Init methods use. AgeGraph itself is not changed. The default
        /// FileType.Count means every type.
        /// </summary>
        public static void BuildAgeGraph(Database DB, Database.AgencyType Agency, Database.FileInfo.FileType FileType = Database.FileInfo.FileType.Count)
        {
            // Keyed by upload day. The value is the highest file ID seen so far for that day, so
            // each emitted row marks the top of the IDs known for its day.
            Dictionary<DateTime, long> MaxIdByDate = new Dictionary<DateTime, long>();
            
            // Every entry of DB.FileInfoArray is visited once. The order of the array has no
            // effect on the result, because only per-day maxima are kept and they are sorted
            // later.
            for (int i=0;i< DB.FileInfoArray.Length; i++)
            {
                // Entries of any other agency are skipped, so the table describes a single
                // agency's ID sequence.
                if (DB.FileInfoArray[i].Agency == Agency)
                {
                    // When FileType is Count the second test is true for every entry, so the type
                    // filter is off. Any other value keeps only files of exactly that type.
                    if ((DB.FileInfoArray[i].Type == FileType)||(FileType == Database.FileInfo.FileType.Count))
                    {
                        // The day is taken in whatever time basis UploadDate holds; no conversion
                        // to local or UTC time happens here. An upload near midnight lands on the
                        // day of its stored value.
                        DateTime Date = DB.FileInfoArray[i].UploadDate.Date;

                        // Rejects dates in the year 2000 or earlier, which includes an unset
                        // default(DateTime) in year 1. Such entries would otherwise sort first and
                        // become the oldest row of the output.
                        if (Date.Year > 2000)
                        {
                            // The key is the upload day, so files of one day at different
                            // times share one row.
                            if (MaxIdByDate.ContainsKey(Date))
                            {
                                // Only a strictly larger ID replaces the stored one. Equal or
                                // smaller IDs on the same day leave the row unchanged, so
                                // duplicate entries have no effect.
                                if (DB.FileInfoArray[i].FileId > MaxIdByDate[Date])
                                {
                                    MaxIdByDate[Date] = DB.FileInfoArray[i].FileId;
                                }
                            }
                            else
                            {
                                // The first file seen for a day seeds that day's row with its ID.
                                MaxIdByDate.Add(Date, DB.FileInfoArray[i].FileId);
                            }
                        }
                    }
                }
            }

            // Collects one generated statement per kept day so that all of them are written in a
            // single call at the end.
            List<string> OutputStr = new List<string>();
            // Highest ID written so far. Each day's maximum is compared against it to keep the
            // output strictly rising in ID.
            long LastWrittenId = 0;
            // Dictionary enumeration order does not follow the keys, so the query sorts by date
            // ascending. Output has to run oldest first so that rising dates pair with rising IDs.
            foreach (KeyValuePair<DateTime, long> pair in from i in MaxIdByDate orderby i.Key select i)
            {
                // LastWrittenId starts at 0, so the first date with a positive ID is always written.
                if (pair.Value > LastWrittenId)
                {
                    // A day whose maximum is not above an ID already written is dropped, which
                    // keeps the IDs strictly ascending as GetFileAgeById needs. Example: maxima of
                    // 100, 90 and 150 on three consecutive days give rows only for the first and
                    // third days, and IDs between 100 and 150 are later spread over those two
                    // days. Month and day are written unpadded, in the form the DateTime
                    // constructor takes.
                    OutputStr.Add(string.Format("AgeGraph.Add(new IdAgePair({0}, new DateTime({1}, {2}, {3})));", pair.Value, pair.Key.Year, pair.Key.Month, pair.Key.Day));
                    // Raised only when a row is written, so a dropped day never lowers the bar for
                    // the days after it.
                    LastWrittenId = pair.Value;
                }
            }

            // Writes the lines to a fixed Windows path and replaces any file already there.
            // File.WriteAllLines throws DirectoryNotFoundException if the folder does not exist.
            // Nothing in these methods reads the file back.
            System.IO.File.WriteAllLines(@"d:\temp\AgeGraph.txt", OutputStr);
        }
    }
}
