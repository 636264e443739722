using Peak.Can.Basic;
using System;
using System.Windows;
using System.Windows.Forms;

class CAN
{
    //------------------Can Port variables-----------------
    byte go_hPCan;
    bool gv_bCanPortOK = false;
    public bool Mutex = false;

    //------------------Object instance default constructor------------
    public CAN() { }
    //------------------Object instance constructor--------------------
    public CAN(byte IdPCanDongle, TPCANBaudrate Btr0Btr1)
    {
        if (!gv_bCanPortOK)
        {
            go_hPCan = IdPCanDongle; //Handle of Pcan dongle

            // Opens the ISA-type channel with port 0x100 and interrupt 3; on failure the flag
            // stays false and IsDeleted reports true.
            if (PCANBasic.Initialize(go_hPCan, Btr0Btr1, TPCANType.PCAN_TYPE_ISA, Convert.ToUInt32("100", 16), Convert.ToUInt16("3")) != TPCANStatus.PCAN_ERROR_OK)
            {
                gv_bCanPortOK = false;
                MessageBox.Show("Error: Can not open the CAN port");
            }
            else
            {
                gv_bCanPortOK = true;
            }
        }
    }
    //-------------------Returns value IsEmpty------------------------
    public bool vdIsEmpty()
    {
        if (go_hPCan != 0)
            return false;
        else
            return true;
    }

    //-------------------Returns value IsDeleted------------------------
    public bool IsDeleted()
    {
        if (!gv_bCanPortOK)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    //-------------------Send CAN message-------------------------------
    public bool vdSendFrame(uint u32Id, byte u8DLC, byte[] au8Data)
    {
        // Sets the flag that makes vdSendFrameMutex refuse to send; nothing in this class clears
        // it again.
        Mutex = true;
        //----------CAN message init----------
        TPCANMsg dlt;

        dlt.ID = u32Id;

        // Length of data
        dlt.LEN = u8DLC;

        // The data set to send in the message
        dlt.DATA = au8Data;

        // The type of message
        dlt.MSGTYPE = TPCANMessageType.PCAN_MESSAGE_STANDARD;

        // If data could be send , the result must be CAN_ERR_OK (0)
        if (PCANBasic.Write(go_hPCan, ref dlt) != TPCANStatus.PCAN_ERROR_OK)
        {
            return false;
        }

        return true;
    }
    //-------------------Send CAN message with mutex check-------------------------------
    public bool vdSendFrameMutex(uint u32Id, byte u8DLC, byte[] au8Data)
    {
        // Check the mutex condition
        if (Mutex)
        {
            return false;
        }

        //----------CAN message init----------
        TPCANMsg dlt;

        dlt.ID = u32Id;

        // Length of data
        dlt.LEN = u8DLC;

        // The data set to send in the message
        dlt.DATA = au8Data;

        // The type of message
        dlt.MSGTYPE = TPCANMessageType.PCAN_MESSAGE_STANDARD;

        // If data could be send , the result must be CAN_ERR_OK (0)
        if (PCANBasic.Write(go_hPCan, ref dlt) != TPCANStatus.PCAN_ERROR_OK)
        {
            MessageBox.Show("Error: CAN Msg couldn't be sent");
            return false;
        }

        return true;
    }
    //-------------------Receive CAN message-------------------------------
    public bool vdReceiveFrame(uint u32Id, ref byte[] au8Data)
    {
        // Frames already in the receive queue count, so an answer that came before this call is
        // still found.
        TPCANMsg u8MsgBuf;
        DateTime tm_sys_time = DateTime.Now;
        do
        {
            TPCANStatus u8ret;
            TPCANTimestamp t_sys_time;
            int mscnt;

            mscnt = 0;
            // Polls until a frame arrives or three seconds pass since the start of this call;
            // frames with another ID do not extend the wait.
            do
            {
                u8ret = PCANBasic.Read(go_hPCan, out u8MsgBuf, out t_sys_time);
                mscnt = (int)((DateTime.Now - tm_sys_time).TotalMilliseconds);
            } while (u8ret == TPCANStatus.PCAN_ERROR_QRCVEMPTY && mscnt < 3000);

            // A timeout leaves the queue-empty status here, so any non-OK status ends the receive
            // with false.
            if (u8ret != 0)
            {
                return false;
            }

        } while (u8MsgBuf.ID != u32Id);


        // The caller's buffer must hold at least eight bytes.
        for (int i = 0; i < 8; ++i)    //Copy the received bytes to the caller's buffer
        {
            au8Data[i] = u8MsgBuf.DATA[i];
        }
        Mutex = true;
        return true;
    }
    //-------------------Delete Can-------------------------------
    public void vdDelete()
    {
        // The guard makes a second call a no-op, so the handle is released only once.
        if (gv_bCanPortOK)
        {
            gv_bCanPortOK = false;
            PCANBasic.Uninitialize(go_hPCan);
        }

    }
}
