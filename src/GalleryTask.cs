/*
 * Gallery task whose subtasks are separated by a camera slide. After each subtask except the last,
 * CameraGallerySlide moves the camera and starts the next subtask through NextSubtask in the
 * middle of the slide.
 */
using UnityEngine;

public class GalleryTask : Task
{
    public GalleryTask() : base() { }

    public override void Start()
    {
        base.Start();
        CreateSubtask();
        Instruction();
    }

    public override void OnSubtaskEnd()
    {
        mFinished = (mIndexOfCurrent + 1) >= Subtasks.Length;
        if (IsFinished)
        {
            StopStats();
            End();
        }
        else
            Camera.main.GetComponent<CameraGallerySlide>().Slide(this);
    }
}
