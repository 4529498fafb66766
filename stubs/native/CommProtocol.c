/*
 * Stand-in for the maker's CommProtocol library (serial and network communication clients that
 * parse analyzer data), for builds where it cannot be had. No analyzer is connected: adding a
 * client gives a new client id; starting and ending communication and the heartbeat succeed
 * (0); reading reports that no data arrived (2); every Extract call gives NULL and parsing local
 * data or a worklist request finds nothing (0).
 */
#include <stddef.h>

static int next_id;

int MrAddNetClient(const char *protocol, const char *encoding) { return ++next_id; }
int MrAddComClient(const char *protocol, const char *encoding) { return ++next_id; }
int MrSetHeartBeat(int id) { return 0; }
int MrBeginNetServerComm(int id, const char *ip, int port) { return 0; }
int MrEndNetServerComm(int id) { return 0; }
int MrBeginNetClientComm(int id, const char *ip, int port) { return 0; }
int MrBeginNetClientCommAnsy(int id, const char *ip, int port) { return 0; }
int MrEndNetClientComm(int id) { return 0; }
int MrBeginComComm(int id, const char *com, int bps, int parity, int hand) { return 0; }
int MrEndComComm(int id) { return 0; }
int MrReadComData(int id) { return 2; }
void *MrExtractDataType(int id) { return NULL; }
void *MrExtractPatientInfo(int id) { return NULL; }
void *MrExtractSampleInfo(int id) { return NULL; }
void *MrExtractWbcInBin(int id) { return NULL; }
void *MrExtractRbcInBin(int id) { return NULL; }
void *MrExtractPltInBin(int id) { return NULL; }
void *MrExtractWbcInBmp(int id) { return NULL; }
void *MrExtractRbcInBmp(int id) { return NULL; }
void *MrExtractPltInBmp(int id) { return NULL; }
void *MrExtractEosInBmp(int id) { return NULL; }
void *MrExtractDiffInBin(int id) { return NULL; }
void *MrExtractBasoInBin(int id) { return NULL; }
void *MrExtractDiffInBmp(int id) { return NULL; }
void *MrExtractBasoInBmp(int id) { return NULL; }
void *MrExtractParameters(int id) { return NULL; }
void *MrExtractAbnormalAlerts(int id) { return NULL; }
void *MrExtractHistAbnormalAlerts(int id) { return NULL; }
void *MrExtractDataBuf(int id) { return NULL; }
void *MrExtractQcc(int id) { return NULL; }
void *MrExtractQcr(int id) { return NULL; }
void *MrExtractWorkSheetQry(int id) { return NULL; }
int MrProcessWorkSheetQry(int id, void *query) { return 0; }
int MrParseLocalData(const char *protocol, const unsigned char *data, int length) { return 0; }
