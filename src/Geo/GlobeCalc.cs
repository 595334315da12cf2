/*
 * Length and Course each run Inverse and keep one of its two outputs, while Travel solves the
 * direct problem. IntermediatePositions chains Course, Length and Travel, and TrackDistance calls
 * Inverse twice. Series and Lambda hold the terms shared by both directions. Distances enter and
 * leave in nautical miles but are handled internally in metres, and the single shared instance
 * keeps no state.
 */
using System;
using System.Collections.Generic;

namespace Torrimex.Navsuite.Geo
{
  // WGS-84 geodesics: Vincenty's inverse (Length, Course) and direct (Travel) formulae.
  // Cross and along track distances: the spherical formulas fed with the ellipsoidal length and courses.
  public class GlobeCalc : IGlobeCalc
  {
    /// <summary>
    /// A is the semi-major axis in metres, F the flattening, and B the derived semi-minor axis of
    /// about 6356752.3 m.
    /// </summary>
    private const double A = 6378137, F = 1 / 298.257223563, B = A * (1 - F);
    /// <summary>
    /// MeanRadius is used only by the spherical cross- and along-track formulas; MetresPerNM
    /// converts to and from nautical miles.
    /// </summary>
    private const double MeanRadius = 6371008.8, MetresPerNM = 1852;
    private static GlobeCalc _Ellipsoid = new GlobeCalc();

    private GlobeCalc() {}
    public static IGlobeCalc Instance(Curve curve)
      { return _Ellipsoid; }

    private static double Rad(double deg)
      { return deg * Math.PI / 180; }

    // Vincenty's series in u^2: A, B and delta sigma
    private static double Series(double cosSqAlpha, double sinSigma, double cosSigma, double cos2SigmaM,
                                 out double bigA)
    {
      // uSq depends only on cosSqAlpha. bigA is returned through the out parameter, and delta
      // sigma is the return value.
      double uSq = cosSqAlpha * (A * A - B * B) / (B * B);
      bigA = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
      double bigB = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));
      return bigB * sinSigma * (cos2SigmaM + bigB / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)
             - bigB / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
    }

    private static double Lambda(double sinAlpha, double cosSqAlpha, double sigma, double sinSigma,
                                 double cosSigma, double cos2SigmaM)
    {
      // The return value is the amount by which lambda on the auxiliary sphere exceeds the
      // longitude difference. Inverse adds it to l, and Travel subtracts it from lambda.
      double c = F / 16 * cosSqAlpha * (4 + F * (4 - 3 * cosSqAlpha));
      return (1 - c) * F * sinAlpha * (sigma + c * sinSigma * (cos2SigmaM + c * cosSigma
             * (-1 + 2 * cos2SigmaM * cos2SigmaM)));
    }

    // Length in metres and initial course in radians from p1 to p2
    private static void Inverse(GlobePoint p1, GlobePoint p2, out double s, out double course)
    {
      double l = Rad(p2.Lon - p1.Lon);
      // Reduced latitudes on the auxiliary sphere.
      double u1 = Math.Atan((1 - F) * Math.Tan(Rad(p1.Lat))), u2 = Math.Atan((1 - F) * Math.Tan(Rad(p2.Lat)));
      double sinU1 = Math.Sin(u1), cosU1 = Math.Cos(u1), sinU2 = Math.Sin(u2), cosU2 = Math.Cos(u2);
      double lambda = l, prev, sinLambda, cosLambda, sinSigma, cosSigma, sigma, cosSqAlpha, cos2SigmaM;
      // Iterates lambda until it changes by at most 1e-12 rad or 200 passes have run. Without
      // convergence, the last values are used and no error is raised.
      int iterations = 0;
      do
      {
        sinLambda = Math.Sin(lambda);
        cosLambda = Math.Cos(lambda);
        sinSigma = Math.Sqrt(Math.Pow(cosU2 * sinLambda, 2)
                             + Math.Pow(cosU1 * sinU2 - sinU1 * cosU2 * cosLambda, 2));
        // Coincident points give sinSigma 0, which would divide by zero below, so the length and
        // course come back as 0; Course of a point to itself is therefore 0.
        if (sinSigma == 0)
        {
          s = 0; course = 0;
          return;
        }
        cosSigma = sinU1 * sinU2 + cosU1 * cosU2 * cosLambda;
        sigma = Math.Atan2(sinSigma, cosSigma);
        double sinAlpha = cosU1 * cosU2 * sinLambda / sinSigma;
        cosSqAlpha = 1 - sinAlpha * sinAlpha;
        // cosSqAlpha is 0 for a geodesic along the equator, where the term is set to 0 to avoid
        // dividing by zero.
        cos2SigmaM = cosSqAlpha != 0 ? cosSigma - 2 * sinU1 * sinU2 / cosSqAlpha : 0;
        prev = lambda;
        lambda = l + Lambda(sinAlpha, cosSqAlpha, sigma, sinSigma, cosSigma, cos2SigmaM);
      } while (Math.Abs(lambda - prev) > 1e-12 && ++iterations < 200);

      double bigA;
      double deltaSigma = Series(cosSqAlpha, sinSigma, cosSigma, cos2SigmaM, out bigA);
      s = B * bigA * (sigma - deltaSigma);
      // Atan2 gives the course in -π..π, so westerly courses come out negative and Course does not
      // wrap them to 0..360.
      course = Math.Atan2(cosU2 * sinLambda, cosU1 * sinU2 - sinU1 * cosU2 * cosLambda);
    }

    public Distance Length(GlobePoint a, GlobePoint b)
    {
      double s, course;
      Inverse(a, b, out s, out course);
      return Distance.NM(s / MetresPerNM);
    }

    public Angle Course(GlobePoint a, GlobePoint b)
    {
      double s, course;
      Inverse(a, b, out s, out course);
      return Angle.Rad(course);
    }

    public GlobePoint Travel(GlobePoint p, Angle course, Distance distance)
    {
      // s is in metres and alpha1 is the initial course in radians.
      double s = distance.InNM * MetresPerNM, alpha1 = course.InRad;
      double sinAlpha1 = Math.Sin(alpha1), cosAlpha1 = Math.Cos(alpha1);
      double tanU1 = (1 - F) * Math.Tan(Rad(p.Lat));
      double cosU1 = 1 / Math.Sqrt(1 + tanU1 * tanU1), sinU1 = tanU1 * cosU1;
      // Angular distance on the auxiliary sphere from the equator to p along the course.
      double sigma1 = Math.Atan2(tanU1, cosAlpha1);
      double sinAlpha = cosU1 * sinAlpha1, cosSqAlpha = 1 - sinAlpha * sinAlpha;
      double bigA, sinSigma, cosSigma, cos2SigmaM, prev;
      // Called with sinSigma 0, cosSigma 1 and cos2SigmaM 0 only to obtain bigA; the returned
      // delta is 0 and discarded. bigA depends only on cosSqAlpha, so it stays constant through
      // the loop.
      Series(cosSqAlpha, 0, 1, 0, out bigA);
      double sigma = s / (B * bigA);
      int iterations = 0;
      do
      {
        cos2SigmaM = Math.Cos(2 * sigma1 + sigma);
        sinSigma = Math.Sin(sigma);
        cosSigma = Math.Cos(sigma);
        prev = sigma;
        // Each pass sets sigma to s/(B·bigA) plus the delta computed from the previous sigma,
        // stopping at a change of 1e-12 rad or after 200 passes.
        sigma = s / (B * bigA) + Series(cosSqAlpha, sinSigma, cosSigma, cos2SigmaM, out bigA);
      } while (Math.Abs(sigma - prev) > 1e-12 && ++iterations < 200);

      sinSigma = Math.Sin(sigma);
      cosSigma = Math.Cos(sigma);
      double tmp = sinU1 * sinSigma - cosU1 * cosSigma * cosAlpha1;
      double lat = Math.Atan2(sinU1 * cosSigma + cosU1 * sinSigma * cosAlpha1,
                              (1 - F) * Math.Sqrt(sinAlpha * sinAlpha + tmp * tmp));
      double lambda = Math.Atan2(sinSigma * sinAlpha1, cosU1 * cosSigma - sinU1 * sinSigma * cosAlpha1);
      double lon = Rad(p.Lon) + lambda - Lambda(sinAlpha, cosSqAlpha, sigma, sinSigma, cosSigma, cos2SigmaM);
      // Wraps the longitude into -π..π: 190° in radians is 3.316, and 3.316 − 2π gives −170°.
      lon = Math.IEEERemainder(lon, 2 * Math.PI);
      return new GlobePoint(lat * 180 / Math.PI, lon * 180 / Math.PI);
    }

    // count points evenly spaced on the geodesic a to b, the ends added when withEnds
    public GlobePoint[] IntermediatePositions(GlobePoint a, GlobePoint b, int count, bool withEnds)
    {
      List<GlobePoint> result = new List<GlobePoint>();
      Angle course = Course(a, b);
      double length = Length(a, b).InNM;
      if (withEnds)
        result.Add(a);
      // Point i lies at fraction i/(count+1) of the length along the initial course. count 3 gives
      // quarter, half and three-quarter points; count 0 or less gives none, or just a and b when
      // withEnds is true.
      for (int i = 1; i <= count; i++)
        result.Add(Travel(a, course, Distance.NM(length * i / (count + 1))));
      if (withEnds)
        result.Add(b);
      return result.ToArray();
    }

    /// <summary>
    /// Runs the full TrackDistance and discards the along-track part.
    /// </summary>
    public Distance CrossTrackDistance(GlobePoint a, GlobePoint b, GlobePoint p)
    {
      Distance xtd, atd;
      TrackDistance(a, b, p, out xtd, out atd);
      return xtd;
    }

    // Cross-track positive to starboard of a to b; along-track from a, growing past b
    public void TrackDistance(GlobePoint a, GlobePoint b, GlobePoint p, out Distance xtd, out Distance atd)
    {
      double s13, course13, s12, course12;
      Inverse(a, p, out s13, out course13);
      Inverse(a, b, out s12, out course12);
      // The ellipsoidal length a→p becomes an angle on a sphere of mean radius; theta is p's
      // course minus the route's course.
      double delta13 = s13 / MeanRadius, theta = course13 - course12;
      // With the route due north and p due east of a, theta is 90°, so sin theta is 1 and the
      // cross-track distance equals the full distance a→p, positive to starboard.
      double deltaXt = Math.Asin(Math.Sin(delta13) * Math.Sin(theta));
      // The ratio is clamped to ±1 because rounding can push it slightly outside that range, where
      // Acos would return NaN.
      double deltaAt = Math.Acos(Math.Max(-1, Math.Min(1, Math.Cos(delta13) / Math.Cos(deltaXt))));
      xtd = Distance.NM(deltaXt * MeanRadius / MetresPerNM);
      // When p lies behind a (|theta| > 90°), cos theta is negative and the along-track distance
      // turns negative.
      atd = Distance.NM(Math.Sign(Math.Cos(theta)) * deltaAt * MeanRadius / MetresPerNM);
    }
  }
}
