using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace ZALLEZO.CatchballBasket
{
    public partial class GameManager : GameProperties, IGameCallbacks, ITweenListener
    {
        /// <summary>
        /// The engine starts the start-up coroutine with the scene.
        /// </summary>
        private IEnumerator Start()
        {
            return StartAsNewUser();
        }

        /// <summary>
        /// Reads player.dat back the way SaveUserData writes it. With no file yet (a first launch)
        /// the user keeps its defaults, and SetUpSettings fills them in.
        /// </summary>
        private IEnumerator LoadUserRecord()
        {
            string path = GetSaveFilePath("player.dat");
            if (File.Exists(path))
            {
                using (FileStream file = File.OpenRead(path))
                {
                    user = (FindComponent.User)new BinaryFormatter().Deserialize(file);
                }
            }
            yield return null;
        }

        private IEnumerator LoadUserRecordB() => LoadUserRecord();
        private IEnumerator LoadUserRecordC() => LoadUserRecord();
        private IEnumerator CreateBonusRoutine() => LoadUserRoutine();

        /// <summary>
        /// The interface lookups (GameProperties' setup), run once the user data and its settings
        /// are in place, since the option buttons start from the saved options.
        /// </summary>
        private IEnumerator InterfaceSetupRoutine() => RunStartup();

        /// <summary>
        /// Start-up step one: loads the saved user.
        /// </summary>
        private sealed class LoadUserStep : StepIterator
        {
            protected override IEnumerator Begin() => Owner.LoadUserRecord();
        }

        /// <summary>
        /// Start-up step two: the first-run defaults or the saved unlock lists, and the quality.
        /// </summary>
        private sealed class SettingsStep : StepIterator
        {
            protected override IEnumerator Begin() => Owner.SetUpSettings();
        }

        /// <summary>
        /// The last start-up step: builds the ball and stand lists of the shop.
        /// </summary>
        private sealed class ContentsStep : StepIterator
        {
            protected override IEnumerator Begin() => Owner.SetupContents();
        }

        /// <summary>
        /// Runs one of the owner's routines as its own enumerator, starting it on the first step.
        /// </summary>
        private abstract class StepIterator : IEnumerator
        {
            public GameManager Owner;
            private IEnumerator routine;

            protected abstract IEnumerator Begin();

            public object Current => routine?.Current;

            public bool MoveNext()
            {
                if (routine == null)
                    routine = Begin();
                return routine.MoveNext();
            }

            public void Reset()
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Holds the answer of a sign-in: the platform's callback stores it in Flag.
        /// </summary>
        private sealed class AuthCallback
        {
            public bool Flag;

            public void StoreResult(bool success)
            {
                Flag = success;
            }

            public void StoreResultB(bool success) => StoreResult(success);
        }

        private sealed partial class ExitDelayIterator
        {
            public object Current => current;

            public bool MoveNext() => MoveNextLobby();

            public void Dispose() => SetRunFlag();
        }
    }
}
