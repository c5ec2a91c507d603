using System.Collections;
using UnityEngine;
using SyreVik.Transition;

namespace Example
{
    /// <summary>
    /// The scenes' contents, as the Unity editor would have saved them: each builder makes the UI
    /// camera, the entry point with its fade, and the game scene's field. Objects are built
    /// inactive and switched on once wired, so each Awake sees its fields set.
    /// </summary>
    public static class Scenes
    {
        /// <summary>Where the strike zone shows, in screen pixels, and its size in world units (one a pixel).</summary>
        private static readonly Vector2 ZoneScreenPos = new Vector2(320, 400);
        private static readonly Vector2 ZoneSize = new Vector2(80, 100);

        public static void Register()
        {
            EngineHost.RegisterScene("TitleScene", BuildTitle);
            EngineHost.RegisterScene("MainScene", BuildMain);
            EngineHost.RegisterScene("GameScene", BuildGame);
            EngineHost.RegisterScene("ResultScene", BuildResult);
        }

        private static void BuildTitle()
        {
            BuildCamera();
            GameObject entry = Inactive("TitleSceneEntryPoint");
            entry.AddComponent<TitleSceneEntryPoint>().ExitTransition = BuildFade();
            entry.SetActive(true);

            GameObject logo = Inactive("Logo");
            logo.AddComponent<TitleSound>();
            logo.AddComponent<LogoAnimation>();
            logo.SetActive(true);
        }

        private static void BuildMain()
        {
            BuildCamera();
            GameObject entry = Inactive("MainSceneEntryPoint");
            MainSceneEntryPoint main = entry.AddComponent<MainSceneEntryPoint>();
            main.EnterTransition = main.ExitTransition = BuildFade();
            entry.SetActive(true);
        }

        private static void BuildResult()
        {
            BuildCamera();
            GameObject entry = Inactive("ResultSceneEntryPoint");
            ResultSceneEntryPoint result = entry.AddComponent<ResultSceneEntryPoint>();
            result.EnterTransition = result.ExitTransition = BuildFade();
            entry.SetActive(true);
        }

        /// <summary>
        /// The field lies in the camera's view at one world unit a pixel, the flight going along z
        /// from the pitch point to the zone. The joystick sits on the zone and its touch radius is
        /// the zone's larger side, so a finger at a point of the zone aims there.
        /// </summary>
        private static void BuildGame()
        {
            Camera camera = BuildCamera();
            GameObject field = Inactive("Field");
            Vector3 zoneCenter = At(camera, ZoneScreenPos.x, ZoneScreenPos.y, 20);
            Transform parent = field.transform;

            StrikeZone zone = Child("StrikeZone", parent, zoneCenter).AddComponent<StrikeZone>();
            zone.Size = ZoneSize;

            MovingTarget target = Child("MovingTarget", parent, zoneCenter).AddComponent<MovingTarget>();
            target.TheStrikeZone = zone;
            target.TargetRadius = 24;

            GameObject batterObj = Child("Batter", parent, zoneCenter + new Vector3(-70, 0, 0));
            Batter batter = batterObj.AddComponent<Batter>();
            batter.TheAnimator = batterObj.AddComponent<Animator>();
            batter.TheRenderer = batterObj.AddComponent<MeshRenderer>();

            CatchPoint catchPoint = Child("CatchPoint", parent, zoneCenter).AddComponent<CatchPoint>();
            catchPoint.Glove = Child("Glove", catchPoint.transform, zoneCenter + new Vector3(0, -30, 0)).transform;
            catchPoint.GloveSpeed = 400;

            GameObject ball = Child("Ball", parent, zoneCenter);
            ball.SetActive(false);
            BallTrack track = ball.AddComponent<BallTrack>();
            track.BallMesh = Child("BallMesh", ball.transform, zoneCenter).transform;
            track.FlyoutSpeed = 100;
            track.TrackDatas = new TrackData[]
            {
                Track(135, 150, 0, Curve(0, 0, 1, 0), Curve(0, 1, 1, 0)),                            // fastball
                Track(100, 115, 12, Curve(0, 0, 0.5f, 1, 1, 0), Curve(0, 1, 0.6f, 1.2f, 1, 0)),     // curve
                Track(120, 135, 12, Curve(0, 0, 0.7f, -1, 1, 0), Curve(0, 1, 1, 0)),               // slider
                Track(115, 130, 0, Curve(0, 0, 1, 0), Curve(0, 1, 0.7f, 0.9f, 1, 0)),              // forkball
            };

            GameObject pitcherObj = Child("Pitcher", parent, zoneCenter + new Vector3(0, 60, -20));
            Pitcher pitcher = pitcherObj.AddComponent<Pitcher>();
            pitcher.ThePitchPoint = Child("PitchPoint", pitcherObj.transform, zoneCenter + new Vector3(0, 0, -10)).AddComponent<PitchPoint>();
            pitcher.BallReference = ball;
            pitcher.BallTrackReference = track;
            pitcher.BatterSwingTime = 0.1f;
            pitcher.TheCatchPoint = catchPoint;
            pitcher.TheStrikeZone = zone;
            pitcher.TheMovingTarget = target;
            pitcher.PitchTarget = Child("PitchTarget", parent, zoneCenter).transform;
            pitcher.FinalTarget = Child("FinalTarget", parent, zoneCenter).transform;
            pitcher.TheJoystick = BuildJoystick(camera, parent, zoneCenter);

            field.SetActive(true);

            GameObject entry = Inactive("GameSceneEntryPoint");
            GameSceneEntryPoint game = entry.AddComponent<GameSceneEntryPoint>();
            game.EnterTransition = game.ExitTransition = BuildFade();
            entry.SetActive(true);
        }

        /// <summary>
        /// The background's item sends its down and release to the joystick; its collider's half
        /// width, the touch radius, is the zone's larger side.
        /// </summary>
        private static Joystick BuildJoystick(Camera camera, Transform parent, Vector3 zoneCenter)
        {
            Vector3 position = new Vector3(zoneCenter.x, zoneCenter.y, 0);
            GameObject obj = Child("Joystick", parent, position);
            GameObject background = Child("JoystickBackground", obj.transform, position);
            GameObject button = Child("JoystickButton", obj.transform, position);

            Joystick joystick = obj.AddComponent<Joystick>();
            joystick.MyCamera = camera;
            joystick.JoystickBackground = background.AddComponent<tk2dSprite>();
            joystick.JoystickButton = button.AddComponent<tk2dSprite>();
            float radius = Mathf.Max(ZoneSize.x, ZoneSize.y);
            background.AddComponent<BoxCollider>().size = new Vector3(radius * 2, radius * 2, 1);
            tk2dUIItem item = background.AddComponent<tk2dUIItem>();
            item.sendMessageTarget = obj;
            item.SendMessageOnDownMethodName = "OnPressDown";
            item.SendMessageOnReleaseMethodName = "OnPressRelease";
            return joystick;
        }

        private static TrackData Track(float minKmh, float maxKmh, float maxOffsetX, AnimationCurve x, AnimationCurve y)
        {
            return new TrackData { MinSpeed = minKmh, MaxSpeed = maxKmh, MaxOffsetX = maxOffsetX, OffsetX = x, OffsetY = y };
        }

        /// <summary>A curve through the (time, value) pairs given in turn.</summary>
        private static AnimationCurve Curve(params float[] timesAndValues)
        {
            Keyframe[] keys = new Keyframe[timesAndValues.Length / 2];
            for (int i = 0; i < keys.Length; i++)
            {
                keys[i] = new Keyframe(timesAndValues[2 * i], timesAndValues[2 * i + 1]);
            }
            return new AnimationCurve(keys);
        }

        private static Camera BuildCamera()
        {
            GameObject obj = new GameObject("tk2dCamera");
            obj.transform.position = new Vector3(0, 0, -10);
            Camera camera = obj.AddComponent<Camera>();
            camera.orthographic = true;
            return camera;
        }

        /// <summary>A black sprite over the view, off until a transition fades it.</summary>
        private static FadeTransition BuildFade()
        {
            GameObject obj = Inactive("FadeTransition");
            GameObject black = Child("BlackSprite", obj.transform, Vector3.zero);
            FadeTransition fade = obj.AddComponent<FadeTransition>();
            fade.BlackSprite = black.AddComponent<tk2dSprite>();
            fade.duration = 0.5f;
            return fade;
        }

        private static Vector3 At(Camera camera, float x, float y, float z)
        {
            Vector3 world = camera.ScreenToWorldPoint(new Vector3(x, y, 0));
            return new Vector3(world.x, world.y, z);
        }

        /// <summary>A root object, off until it is wired.</summary>
        private static GameObject Inactive(string name)
        {
            GameObject obj = new GameObject(name);
            obj.SetActive(false);
            return obj;
        }

        /// <summary>A child at that world position; it wakes with its (inactive) root.</summary>
        private static GameObject Child(string name, Transform parent, Vector3 position)
        {
            GameObject obj = new GameObject(name);
            obj.transform.parent = parent;
            obj.transform.position = position;
            return obj;
        }
    }

    /// <summary>
    /// Stands for the title logo's animation: its events send OnLogoEnter at its start and
    /// OnLogoEnd when the logo's time is over.
    /// </summary>
    public class LogoAnimation : MonoBehaviour
    {
        public float Seconds = 1f;

        private void Start()
        {
            SendMessage("OnLogoEnter");
            StartCoroutine(End());
        }

        private IEnumerator End()
        {
            yield return new WaitForSeconds(Seconds);
            SendMessage("OnLogoEnd");
        }
    }
}
