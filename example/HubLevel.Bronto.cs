// The hub's bronto prefabs: the bronto itself (jetpack on its main body, jointed neck, head and
// feet, score body, trigger and camera target), the animated copy whose pose it mimics, and its
// shadow.
using UnityEngine;

namespace Example
{
	public static partial class HubLevel
	{
		// The jointed bones; the animated copy has the same ones.
		static readonly string[] bones = { "Neck", "LegLeft", "LegRight" };
		static readonly Vector3[] bonePositions = { new Vector3(0, 1, 1), new Vector3(-0.6f, -0.5f, 0), new Vector3(0.6f, -0.5f, 0) };

		static Bronto BrontoPrefab(GameLevel level)
		{
			GameObject root = Build.Object("Bronto");
			Rigidbody body = Build.Add<Rigidbody>(root);
			body.mass = 18.6f;
			body.drag = 1;
			body.angularDrag = 10;
			Bronto bronto = Build.Add<Bronto>(root);
			bronto.rigidbodyManager = Build.Add<BrontoRigidbodyManager>(root);
			bronto.motionManager = Build.Add<BrontoMotionManager>(root);
			Build.Add<BrontoStunManager>(root);
			bronto.mimicPose = Build.Add<MimicPose>(root);
			bronto.jetpack = Jetpack(root);
			bronto.landingAnimator = Build.Add<BrontoLandingAnimator>(root);

			// Neck and legs: jointed bones carried by the body, the head and feet at their ends.
			var joints = new BrontoJoint[bones.Length];
			for (int i = 0; i < bones.Length; i++)
			{
				GameObject bone = Piece(bones[i], root.transform, bonePositions[i]);
				ConfigurableJoint joint = Build.Add<ConfigurableJoint>(bone);
				joint.slerpDrive = joint.angularXDrive = joint.angularYZDrive = new JointDrive { positionSpring = 40, positionDamper = 4 };
				joints[i] = Build.Add<BrontoJoint>(bone);
			}
			bronto.collidersHead = new Collider[] { Build.Add<Collider>(Piece("Head", joints[0].transform, new Vector3(0, 0.5f, 0.5f))) };
			bronto.collidersFeet = new Collider[] {
				Build.Add<Collider>(Piece("FootLeft", joints[1].transform, new Vector3(0, -0.5f, 0))),
				Build.Add<Collider>(Piece("FootRight", joints[2].transform, new Vector3(0, -0.5f, 0))) };

			GameObject score = Piece("Body", root.transform, Vector3.zero);
			bronto.collidersScore = new Collider[] { Build.Add<Collider>(score) };
			Build.Add<Renderer>(score).material = level.prettyMaterial;
			bronto.dreamRenderer = Build.Add<MaterialPerCamera>(score);
			bronto.dreamRenderer.defaultMaterial = level.prettyMaterial;
			bronto.dreamRenderer.cameraMaterialPairs = new CamMaterialPair[] {
				new CamMaterialPair { material = Build.Material("BrontoDream", Color.red), cameraIndex = 0 },
				new CamMaterialPair { material = level.prettyMaterial, cameraIndex = 1 } };

			GameObject trigger = Build.Object("BrontoTrigger", root.transform);
			bronto.trigger = Build.Add<Collider>(trigger);

			bronto.cameraTarget = Build.Add<BrontoCameraTarget>(Build.Object("CameraTarget", root.transform, new Vector3(0, 1, 0)));
			bronto.cameraTarget.rbManager = bronto.rigidbodyManager;
			bronto.cameraTarget.jetpack = bronto.jetpack;

			// Each motion's joint strengths, in the order of the joints: flying, landing, (unused),
			// walking. The landing animator sets the motions' own strengths.
			bronto.motionManager.jointStrength = new BrontoMotionJoint[bones.Length];
			for (int i = 0; i < bones.Length; i++)
				bronto.motionManager.jointStrength[i] = new BrontoMotionJoint { joint = joints[i] };
			bronto.motionManager.motions = new BrontoMotion[] {
				Motion(joints, 0.8f, 0.4f, 0.4f),
				Motion(joints, 0.6f, 1, 1),
				Motion(joints, 0, 0, 0),
				Motion(joints, 0.6f, 1, 1) };

			return (Bronto)Build.Prefab(root).GetComponent(typeof(Bronto));
		}

		// A light body of its own, carried along by the main body (the stand-in has no joint
		// solving).
		static GameObject Piece(string name, Transform parent, Vector3 position)
		{
			GameObject piece = Build.Object(name, parent, position);
			Rigidbody rb = Build.Add<Rigidbody>(piece);
			rb.mass = 0.2f;
			rb.isKinematic = true;
			return piece;
		}

		static BrontoMotion Motion(BrontoJoint[] joints, params float[] jointStrengths)
		{
			var motion = new BrontoMotion { motionJoints = new BrontoMotionJoint[joints.Length] };
			for (int i = 0; i < joints.Length; i++)
				motion.motionJoints[i] = new BrontoMotionJoint { joint = joints[i], strength = jointStrengths[i] };
			return motion;
		}

		// The jetpack on the bronto's main body: two nozzles, each with its rest, outward and
		// thrust directions, flames and sparks, the boost and the engine sound.
		static Jetpack Jetpack(GameObject root)
		{
			Jetpack jetpack = Build.Add<Jetpack>(root);
			Build.Add<JetpackBoost>(root);
			Build.Add<AudioSource>(root);
			JetpackAudio sound = Build.Add<JetpackAudio>(root);
			sound.minPitch = 0.6f;
			sound.maxPitch = 1.4f;

			JetpackParticles particles = Build.Add<JetpackParticles>(root);
			particles.jetpack = jetpack;
			particles.materialBlue = Build.Material("JetBlue", Color.blue);
			particles.materialRed = Build.Material("JetRed", Color.red);

			Transform t = root.transform;
			jetpack.jetLeft = Build.Object("JetLeft", t, new Vector3(-0.5f, 0.5f, -0.8f)).transform;
			jetpack.jetRight = Build.Object("JetRight", t, new Vector3(0.5f, 0.5f, -0.8f)).transform;
			jetpack.normalLeft = Build.Object("NormalLeft", t, jetpack.jetLeft.localPosition).transform;
			jetpack.normalRight = Build.Object("NormalRight", t, jetpack.jetRight.localPosition).transform;
			jetpack.outwardLeft = Build.Object("OutwardLeft", t, jetpack.jetLeft.localPosition).transform;
			jetpack.outwardLeft.localRotation = Quaternion.Euler(0, 0, 30);
			jetpack.outwardRight = Build.Object("OutwardRight", t, jetpack.jetRight.localPosition).transform;
			jetpack.outwardRight.localRotation = Quaternion.Euler(0, 0, -30);
			jetpack.thrustLeft = Build.Object("ThrustLeft", t, jetpack.jetLeft.localPosition).transform;
			jetpack.thrustRight = Build.Object("ThrustRight", t, jetpack.jetRight.localPosition).transform;

			particles.leftJetpackEmitter = Emitter("FlameLeft", jetpack.jetLeft, particles.materialBlue);
			particles.rightJetpackEmitter = Emitter("FlameRight", jetpack.jetRight, particles.materialBlue);
			particles.leftJetpackSparks = Emitter("SparksLeft", jetpack.jetLeft, particles.materialBlue);
			particles.rightJetpackSparks = Emitter("SparksRight", jetpack.jetRight, particles.materialBlue);
			return jetpack;
		}

		// The animated copy: the same bones, posed by its animation's swimming, landing and walk
		// states.
		static BrontoAnimator AnimatorPrefab()
		{
			GameObject root = Build.Object("BrontoAnimation");
			BrontoAnimator animator = Build.Add<BrontoAnimator>(root);
			animator.root = root.transform;
			Build.Add<Animation>(root);
			for (int i = 0; i < bones.Length; i++)
				Build.Object(bones[i], root.transform, bonePositions[i]).transform.localRotation = Quaternion.Euler(-15, 0, 0);
			Build.Prefab(root);
			return animator;
		}

		// A blob shadow projected below the bronto, on the layer of the active dimension.
		static MimicTransform ShadowPrefab()
		{
			GameObject shadow = Build.Object("BrontoShadow");
			shadow.layer = Layers.CameraDream;
			MimicTransform mimic = Build.Add<MimicTransform>(shadow);
			Build.Add<Projector>(shadow).ignoreLayers = ~(1 << Layers.CameraDream);
			Build.Add<BlobShadow>(shadow);
			Build.Prefab(shadow);
			return mimic;
		}
	}
}
