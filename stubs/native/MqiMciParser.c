/*
 * Stand-in for the maker's MqiMciParser library, which reads control material (MQI/MCI) files,
 * for builds where it cannot be had. No project file describes the files' format, so every file
 * is reported as not parsed (8, a format error) and the caller's context is left untouched;
 * DestroyMemory has nothing to free.
 */
int ParseMqiMciFile(const char *filename, void *context) { return 8; }
void DestroyMemory(void *context) { }
