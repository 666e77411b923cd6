/*
 * Carries two dialog scripts for a story level, a start dialog and a main dialog, each with lines,
 * avatars and a background texture path. It copies them to and from the element's parameter table
 * under the keys "dialogStartData" and "dialogData" when parameters are loaded or saved.
 */
using System.Collections.Generic;

namespace ParkingGame.Story {
    public class StoryLevelElement : ParkingGame.Levels.LevelElement {
        [System.Serializable]
        public class StoryData
        {
            public LineData[]          dialogText;
            public AvatarTextures[]    avatars;
            public string              backgroundTexturePath;
        }

        [System.Serializable]
        public class LineData
        {
            public string      characterName;
            public string[]    lines;
        }

        [System.Serializable]
        public class AvatarTextures
        {
            public string      characterName;
            public string      avatarTexturePath;
        }

        public StoryData storyStartData;
        public StoryData storyData;

        protected override void ElementParametersLoaded()
        {
            base.ElementParametersLoaded();
            // Casts the stored objects back to StoryData; an object of another type under either
            // key makes the cast throw.
            storyData = (StoryData)elementParameters["dialogData"];
            storyStartData = (StoryData)elementParameters["dialogStartData"];
        }
        protected override void ElementParametersSaving()
        {
            base.ElementParametersSaving();
            // Creates the table when it is missing, so the two writes below always have a
            // dictionary to fill.
            if(elementParameters == null)
                elementParameters = new Dictionary<object, object>();
            elementParameters["dialogData"] = storyData;
            elementParameters["dialogStartData"] = storyStartData;
        }
    }
}
